using Newtonsoft.Json;

namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface IPaymentsAnonymousClient
    {
        /// <summary>
        /// Get a list of payment summaries as an array in a paginated object.
        /// 
        /// Each payment summary contains an id of the trip (TripId) and an id of the payment (PaymentId).
        /// 
        /// The purpose of the TripId is to retrieve trip details, which are available at the cTrip service for
        /// some time after a trip has been finished.
        /// 
        /// The PaymentId can be used to fetch the receipt associated to the payment
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GenericPaginatedListOfPaymentSummary> GetPaymentsAsync(System.Guid xtat, System.Nullable<int> offset);
        
        /// <summary>
        /// Get a list of payment summaries as an array in a paginated object.
        /// 
        /// Each payment summary contains an id of the trip (TripId) and an id of the payment (PaymentId).
        /// 
        /// The purpose of the TripId is to retrieve trip details, which are available at the cTrip service for
        /// some time after a trip has been finished.
        /// 
        /// The PaymentId can be used to fetch the receipt associated to the payment
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GenericPaginatedListOfPaymentSummary> GetPaymentsAsync(System.Guid xtat, System.Nullable<int> offset, System.Threading.CancellationToken cancellationToken);

        /// <summary>Get a payment receipt by PaymentID</summary>
        /// <param name="paymentId">Id of the payment (as received in the value/result/items/paymentId element of the GetPayments operation)</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ReceiptPersonalized> GetPaymentReceiptAsync(System.Guid xbot, string paymentId);
        
        /// <summary>Get a payment receipt by PaymentID</summary>
        /// <param name="paymentId">Id of the payment (as received in the value/result/items/paymentId element of the GetPayments operation)</param>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ReceiptPersonalized> GetPaymentReceiptAsync(System.Guid xbot, string paymentId, System.Threading.CancellationToken cancellationToken);
    }
}
