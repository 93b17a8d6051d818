using System.Collections.Generic;

using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// The init-only lists cannot be reassigned after creation. ExcludedTripIds stays settable and may
/// be null.
/// </summary>
public class TripSelectionDto
{
    public IList<TripExportSelectTokenViewModel> Tokens { get; init; }
    public IList<TripExportSelectModalityViewModel> TransportOptions { get; init; }
    public ICollection<CroTrip> Trips { get; init; }

    public IList<long>? ExcludedTripIds { get; set; }
    
    /// <summary>
    /// Indicates whether any trips with zero amounts have been excluded from the selection.
    /// </summary>
    public bool HasZeroAmountTripsExcluded { get; init; }
}
