/*
 * Event arguments carrying a selected LocalizedStop, which may be null.
 */
using System;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class SelectStopEventArgs : EventArgs
{
    public LocalizedStop? SelectedStop { get; set; }
}
