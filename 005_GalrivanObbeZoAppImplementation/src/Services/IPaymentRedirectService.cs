using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IPaymentRedirectService
{
    Task HandlePaymentByIdAsync(Guid transactionId, string paymentReason);
    void RedirectToPageByTransaction(Guid transactionId, TransactionDetails transaction);
}
