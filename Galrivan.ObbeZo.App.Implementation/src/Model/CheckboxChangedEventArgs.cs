/*
 * Event arguments carrying the optional Guid of the checkbox that changed.
 */
using System;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class CheckboxChangedEventArgs : EventArgs
{
    public Guid? Id { get; set; }
}
