/*
 * Handles a payment by transaction id and reason, and sends the user to a page based on a
 * transaction; the Redirect event carries RedirectEventArgs.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IPaymentRedirectService
{
    Task HandlePaymentByIdAsync(Guid transactionId, string paymentReason);
    void RedirectToPageByTransaction(Guid transactionId, TransactionDetails transaction);
    event EventHandler<RedirectEventArgs> Redirect;
}
