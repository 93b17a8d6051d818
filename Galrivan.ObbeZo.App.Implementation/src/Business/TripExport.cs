/*
 * Wraps ITripExportClient for listing trips to export and producing PDF exports, in two
 * generations. The first generation works per token (xtat) with DateTime bounds. The V2 methods
 * cover all tokens with DateTimeOffset bounds and can leave out whole tokens by xtat and transport
 * types. Each PDF variant exists twice: one asks the server to generate the export and returns no
 * content, the other returns the file as a FileResponse. The paired methods build identical
 * requests, so a field added to one must be added to its twin.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public class TripExport : ITripExport
    {
        private readonly ITripExportClient _tripExportClient;

        public TripExport(ITripExportClient tripExportClient)
        {
            _tripExportClient = tripExportClient;
        }

        /// <summary>
        /// Arguments go to the client as separate values; only the PDF calls wrap them in a request
        /// object.
        /// </summary>
        public Task<ICollection<CroTrip>> RetrieveTripsForExportAsync(
            Guid xtat,
            DateTime from,
            DateTime to,
            bool hasZeroAmountTripsExcluded
        )
        {
            return _tripExportClient.RetrieveTripsForExportAsync(xtat, from, to, hasZeroAmountTripsExcluded);
        }

        /// <summary>
        /// The token travels beside the request while the filters travel inside it. ExcludedTripIds
        /// lets the caller drop single trips already shown by RetrieveTripsForExportAsync.
        /// </summary>
        public Task GenerateTripExportPdfForTokenAsync(
            Guid xtat,
            DateTime from,
            DateTime to,
            IList<long> excludedTripIds,
            bool hasZeroAmountTripsExcluded,
            bool showCardDetailsOnTripExport)
        {
            var request = new TripExportPdfRequest
            {
                From = from,
                To = to,
                ExcludedTripIds = excludedTripIds,
                HasZeroAmountTripsExcluded = hasZeroAmountTripsExcluded,
                ShowCardDetailsOnTripExport = showCardDetailsOnTripExport
            };
            return _tripExportClient.GenerateTripExportPdfForTokenAsync(xtat, request);
        }

        /// <summary>
        /// Builds the same request as GenerateTripExportPdfForTokenAsync, but the client call
        /// returns the PDF as a FileResponse.
        /// </summary>
        public Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(
            Guid xtat,
            DateTime from,
            DateTime to,
            IList<long> excludedTripIds,
            bool hasZeroAmountTripsExcluded,
            bool showCardDetailsOnTripExport)
        {
            var request = new TripExportPdfRequest
            {
                From = from,
                To = to,
                ExcludedTripIds = excludedTripIds,
                HasZeroAmountTripsExcluded = hasZeroAmountTripsExcluded,
                ShowCardDetailsOnTripExport = showCardDetailsOnTripExport
            };
            return _tripExportClient.GenerateAndDownloadTripExportPdfForTokenAsync(xtat, request);
        }

        /// <summary>
        /// Exclusions here are by token and by transport type, not by single trip; trip ids are
        /// only filtered at PDF time.
        /// </summary>
        public Task<ICollection<CroTrip>> RetrieveTripsForExportV2Async(
            DateTimeOffset from,
            DateTimeOffset to,
            bool hasZeroAmountTripsExcluded,
            IList<Guid> excludedXtats,
            IList<TransportTypeEnum> excludedTransportOptions)
        {
            var request = new TripExportRequest2
            {
                HasZeroAmountTripsExcluded = hasZeroAmountTripsExcluded,
                From = from,
                To = to,
                ExcludedXtats = excludedXtats,
                ExcludedTransportOptions = excludedTransportOptions
            };


            return _tripExportClient.RetrieveTripsForExport2Async(request);
        }

        /// <summary>
        /// Adds free-text notes and single-trip exclusions to the V2 filters. No token id is
        /// passed, so the export spans every token not listed in excludedXtats.
        /// </summary>
        public Task GenerateTripExportPdfForTokenV2Async(
            DateTimeOffset from,
            DateTimeOffset to,
            bool hasZeroAmountTripsExcluded,
            IList<Guid> excludedXtats,
            IList<TransportTypeEnum> excludedTransportOptions,
            IList<long> excludedTripIds,
            string notes)
        {
            var request = new TripExportPdfRequest2
            {
                From = from,
                To = to,
                ExcludedXtats = excludedXtats,
                HasZeroAmountTripsExcluded = hasZeroAmountTripsExcluded,
                ExcludedTripIds = excludedTripIds,
                ExcludedTransportOptions = excludedTransportOptions,
                Notes = notes
            };
            return _tripExportClient.GenerateTripExportPdfAsync(request);
        }

        /// <summary>
        /// Builds the same TripExportPdfRequest2 as GenerateTripExportPdfForTokenV2Async, but the
        /// client call returns the PDF as a FileResponse.
        /// </summary>
        public Task<FileResponse> GenerateAndDownloadTripExportPdfV2Async(
            DateTimeOffset from,
            DateTimeOffset to,
            bool hasZeroAmountTripsExcluded,
            IList<Guid> excludedXtats,
            IList<TransportTypeEnum> excludedTransportOptions,
            IList<long> excludedTripIds,
            string notes)
        {
            var request = new TripExportPdfRequest2
            {
                From = from,
                To = to,
                ExcludedXtats = excludedXtats,
                HasZeroAmountTripsExcluded = hasZeroAmountTripsExcluded,
                ExcludedTripIds = excludedTripIds,
                ExcludedTransportOptions = excludedTransportOptions,
                Notes = notes
            };
            return _tripExportClient.GenerateAndDownloadTripExportPdfAsync(request);
        }
    }
}
