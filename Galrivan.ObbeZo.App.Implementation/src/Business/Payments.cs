/*
 * Passes payment-list and receipt requests through to the payments client and returns its results
 * unchanged; the list is fetched from the given offset. A null client is rejected at construction.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business;

public class Payments : IPayments
{
    private readonly IPaymentsClient _paymentsClient;

    public Payments(IPaymentsClient paymentsClient)
    {
        _paymentsClient = paymentsClient ?? throw new ArgumentNullException(nameof(paymentsClient));
    }

    public async Task<GenericPaginatedListOfPaymentSummary> RetrievePaymentsAsync(Guid xtat, int offset)
    {
        return await _paymentsClient.GetPaymentsAsync(xtat, offset);
    }

    public async Task<ReceiptPersonalized> RetrievePaymentReceiptAsync(Guid xbot, string paymentId)
    {
        return await _paymentsClient.GetPaymentReceiptAsync(xbot, paymentId);
    }
}
