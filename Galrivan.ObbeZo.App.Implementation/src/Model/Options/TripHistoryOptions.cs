/*
 * Options from the TripHistory section holding a single hour count used for highlighting trips.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

[ExcludeFromCodeCoverage(Justification = "Options for configuration do not need tests")]
public class TripHistoryOptions
{
    public static readonly string Position = "TripHistory";
    public int HoursToHighlight { get; set; }
}
