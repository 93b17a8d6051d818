namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITripsAnonymousClient
    {
        /// <summary>
        /// Get a list of trip details as an array in a paginated object. Trip details come from Trip service (ActiveTrip microservice).
        /// 
        /// Each trip details entry contains information on a specific public transport trip (such as passenger out- and check-in).
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GenericPaginatedListOfCroTrip> GetTripHistoryForTokenAsync(System.Guid xtat, System.Nullable<int> offset);
        
        /// <summary>
        /// Get a list of trip details as an array in a paginated object. Trip details come from Trip service (ActiveTrip microservice).
        /// 
        /// Each trip details entry contains information on a specific public transport trip (such as passenger out- and check-in).
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GenericPaginatedListOfCroTrip> GetTripHistoryForTokenAsync(System.Guid xtat, System.Nullable<int> offset, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Get details of a single trip and the receipt. Trip details come from Trip service (ActiveTrip microservice).
        /// 
        /// Each trip details entry contains information on a specific public transport trip (such as passenger in- and check-out).
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CroTripDetailsPersonalized> GetTripDetailsAsync(System.Guid xbot, string tripId);
        
        /// <summary>
        /// Get details of a single trip and the receipt. Trip details come from Trip service (ActiveTrip microservice).
        /// 
        /// Each trip details entry contains information on a specific public transport trip (such as passenger in- and check-out).
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CroTripDetailsPersonalized> GetTripDetailsAsync(System.Guid xbot, string tripId, System.Threading.CancellationToken cancellationToken);
    }
}
