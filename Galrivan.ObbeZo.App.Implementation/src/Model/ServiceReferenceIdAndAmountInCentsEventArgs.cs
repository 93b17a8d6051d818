using System;

namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// Event args for properties 'ServiceReferenceId' and 'AmountInCents' for capturing the needed
/// event data to pass to subscribers upon subscriber invoke.
/// </summary>
public class ServiceReferenceIdAndAmountInCentsEventArgs : EventArgs
{
    public string? ServiceReferenceId { get; set; }
    /// <summary>
    /// Amount is in whole cents. For example, 250 means 2.50.
    /// </summary>
    public int AmountInCents { get; set; }
}
