namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITripExportAnonymousClient
    {
        /// <summary>Get trips history for export</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CroTrip>> RetrieveTripsForExportAsync(System.Guid xtat, System.DateTimeOffset? from, System.DateTimeOffset? to, bool? hasZeroAmountTripsExcluded);

        /// <summary>Get trips history for export</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CroTrip>> RetrieveTripsForExportAsync(System.Guid xtat, System.DateTimeOffset? from, System.DateTimeOffset? to, bool? hasZeroAmountTripsExcluded, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Trip export to the pdf document for the specified token. If export data parameters are not specified, pdf is generated for all cTrip data.
        /// For first render to the PDF only anonymous token can be used.
        /// When pdf document file is rendered and stored in file storage, file endpoint generated
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GenerateTripExportPdfForTokenAsync(System.Guid xtat, TripExportPdfRequest data);

        /// <summary>
        /// Trip export to the pdf document for the specified token. If export data parameters are not specified, pdf is generated for all cTrip data.
        /// For first render to the PDF only anonymous token can be used.
        /// When pdf document file is rendered and stored in file storage, file endpoint generated
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GenerateTripExportPdfForTokenAsync(System.Guid xtat, TripExportPdfRequest data, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Trip export to the pdf document for the specified token with the binary document response.
        /// cTrip data are generated for the specific token.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GenerateAndDownloadTripExportPdfForTokenAsync(System.Guid xtat, TripExportPdfRequest data);

        /// <summary>
        /// Trip export to the pdf document for the specified token with the binary document response.
        /// cTrip data are generated for the specific token.
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GenerateAndDownloadTripExportPdfForTokenAsync(System.Guid xtat, TripExportPdfRequest data, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Retrieve trips for export.
        /// 
        /// When retrieving cTrips the following retention periods are still applicable:
        /// 
        /// FC0 = 7 days, FC1-2 = 42 days,.
        /// </summary>
        /// <param name="request">A request used to retrieve trips for export.</param>
        /// <returns>A list of trips was successfully retrieved.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CroTrip>> RetrieveTripsForExport2Async(TripExportRequest2 request);

        /// <summary>
        /// Retrieve trips for export.
        /// 
        /// When retrieving cTrips the following retention periods are still applicable:
        /// 
        /// FC0 = 7 days, FC1-2 = 42 days,.
        /// </summary>
        /// <param name="request">A request used to retrieve trips for export.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>A list of trips was successfully retrieved.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CroTrip>> RetrieveTripsForExport2Async(TripExportRequest2 request, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Trip export to the pdf document. If export data parameters are not specified, pdf is generated for all available cTrip data.
        /// For first render to the PDF - only anonymous token can be used.
        /// When pdf document file is rendered and stored in file storage endpoints for the backend(POST api/Pdf/token/app/v1/{xtat}) - documents endpoint and front end (GET /api/pdf/token/app/v1/{xtat}/{container}/{fileName}) method - document endpoint generated.
        /// </summary>
        /// <param name="data">Request with all parametres and transit accounts.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GenerateTripExportPdfAsync(TripExportPdfRequest2 data);

        /// <summary>
        /// Trip export to the pdf document. If export data parameters are not specified, pdf is generated for all available cTrip data.
        /// For first render to the PDF - only anonymous token can be used.
        /// When pdf document file is rendered and stored in file storage endpoints for the backend(POST api/Pdf/token/app/v1/{xtat}) - documents endpoint and front end (GET /api/pdf/token/app/v1/{xtat}/{container}/{fileName}) method - document endpoint generated.
        /// </summary>
        /// <param name="data">Request with all parametres and transit accounts.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GenerateTripExportPdfAsync(TripExportPdfRequest2 data, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Trip export to the pdf document with the binary document response.
        /// cTrip data are generated for specific xtat identifier.
        /// </summary>
        /// <param name="data">Request with all parametres and transit accounts.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(TripExportPdfRequest2 data);

        /// <summary>
        /// Trip export to the pdf document with the binary document response.
        /// cTrip data are generated for specific xtat identifier.
        /// </summary>
        /// <param name="data">Request with all parametres and transit accounts.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(TripExportPdfRequest2 data, System.Threading.CancellationToken cancellationToken);
    }
}
