/*
 * Pages payment summaries for an xtat by offset, and fetches one payment's personalized receipt by
 * xbot.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface IPayments
{
    Task<GenericPaginatedListOfPaymentSummary> RetrievePaymentsAsync(Guid xtat, int offset);

    Task<ReceiptPersonalized> RetrievePaymentReceiptAsync(Guid xbot, string paymentId);
}
