using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;

/// <summary>
/// The V1 methods work on one card (xtat) with DateTime bounds; V2 spans all cards except those
/// excluded and uses DateTimeOffset.
/// </summary>
public interface ITripExport
{
    Task<ICollection<CroTrip>> RetrieveTripsForExportAsync(Guid xtat, DateTime from, DateTime to, bool hasZeroAmountTripsExcluded);

    /// <summary>
    /// The Generate methods take the trip ids the user unticked; the V2 ones also take the cards and
    /// transport types the list left out, so the export holds the trips the list showed.
    /// </summary>
    Task GenerateTripExportPdfForTokenAsync(Guid xtat, DateTime from, DateTime to, IList<long> excludedTripIds, bool hasZeroAmountTripsExcluded, bool showCardDetailsOnTripExport);

    Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(Guid xtat, DateTime from, DateTime to, IList<long> excludedTripIds, bool hasZeroAmountTripsExcluded, bool showCardDetailsOnTripExport);

    Task<ICollection<CroTrip>> RetrieveTripsForExportV2Async(DateTimeOffset from, DateTimeOffset to, bool hasZeroAmountTripsExcluded, IList<Guid> excludedXtats, IList<TransportTypeEnum> excludedTransportOptions);

    /// <summary>
    /// V2 replaces the card-details switch with free-text notes.
    /// </summary>
    Task GenerateTripExportPdfForTokenV2Async(DateTimeOffset from, DateTimeOffset to, bool hasZeroAmountTripsExcluded, IList<Guid> excludedXtats, IList<TransportTypeEnum> excludedTransportOptions, IList<long> excludedTripIds, string notes);

    Task<FileResponse> GenerateAndDownloadTripExportPdfV2Async(DateTimeOffset from, DateTimeOffset to, bool hasZeroAmountTripsExcluded, IList<Guid> excludedXtats, IList<TransportTypeEnum> excludedTransportOptions, IList<long> excludedTripIds, string notes);
}
