/*
 * Every On method has a matching nullable event for the same stage, covering connecting,
 * connected, processing, success, failure, error and cancel. Handlers passed to
 * IIProovPlatformHandler.Launch implement this interface.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;

using System;

public interface IIProovResultHandler
{
    event EventHandler? Success;
    event EventHandler? Processing;
    event EventHandler? Failure;
    event EventHandler? Error;
    event EventHandler? Connecting;
    event EventHandler? Connected;
    event EventHandler? Canceled;

    void OnCanceled();
    void OnConnected();
    void OnConnecting();
    void OnError();
    void OnFailure();
    void OnProcessing();
    void OnSuccess();
}
