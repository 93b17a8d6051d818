using System;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// Event arguments for when a trip has been corrected.
/// </summary>
public class CorrectedTripEventArgs : EventArgs
{
    /// <summary>
    /// The corrected trip summary view model.
    /// </summary>
    public TripSummaryViewModel TripSummaryViewModel { get; set; } = default!;
}
