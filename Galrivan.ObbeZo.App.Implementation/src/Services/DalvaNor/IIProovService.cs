/*
 * Starts the flow asynchronously and reports results and errors with DalvaNorResultEventArgs, or
 * raises a bare cancel event.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;

using System;

public interface IIProovService
{
    event EventHandler<DalvaNorResultEventArgs>? OnResult;
    event EventHandler<DalvaNorResultEventArgs>? OnError;
    event EventHandler? OnCancel;

    Task Launch();
}
