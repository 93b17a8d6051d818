/*
 * Event arguments carrying the service reference id to put on the clipboard.
 */
using System;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class CopyServiceReferenceIdToClipboardEventArgs : EventArgs
{
    public string? ServiceReferenceId { get; set; }
}
