/*
 * Turns a payment return link into a Redirect event. HandlePaymentByIdAsync parses the reason
 * name, loads the transaction, and completes a physical OV-pas order when that payment succeeded.
 * It then passes the transaction to RedirectToPageByTransaction, which picks the result page from
 * its status and reason. A failure while loading or ordering is logged and sends the user to the
 * retrieve-failed page instead.
 */
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

namespace Galrivan.ObbeZo.App.Implementation.Services;

/// <summary>
/// Handles the link back from the payment provider: reads the transaction and tells the app which
/// page shows its outcome.
/// </summary>
public class PaymentRedirectService : IPaymentRedirectService
{
    private readonly ITransactions _transactions;
    private readonly OvPasOverviewPageViewModel _ovPasOverviewPageViewModel;

    public event EventHandler<RedirectEventArgs> Redirect;

    public PaymentRedirectService(ITransactions transactions, OvPasOverviewPageViewModel ovPasOverviewPageViewModel)
    {
        _transactions = transactions;
        _ovPasOverviewPageViewModel = ovPasOverviewPageViewModel;
    }

    public async Task HandlePaymentByIdAsync(Guid transactionId, string paymentReason)
    {
        // Parsed outside the try and ignoring case: a name that is no TransactionReason throws to
        // the caller and raises no Redirect.
        var reason = Enum.Parse<TransactionReason>(paymentReason, true);
        TransactionDetails transaction;
        try
        {
            transaction = await _transactions.GetTransactionAsync(transactionId, reason).ConfigureAwait(false);
            // A bought physical OV-pas is ordered once its payment succeeded, as on the not yet
            // completed page.
            if (transaction.Reason == TransactionReason.BuyOvPas && transaction.Status == TransactionStatus.Success
                && transaction.BuyOvPasType == BuyOvPasType.Physical)
            {
                _ovPasOverviewPageViewModel.Initialize(transaction);
                // OrderId must hold a GUID; a parse or order failure is caught below and leads to
                // the retrieve-failed page.
                await _ovPasOverviewPageViewModel.FinishOrderAsync(Guid.Parse(transaction.OrderId, System.Globalization.CultureInfo.InvariantCulture)).ConfigureAwait(false);
            }
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
            Redirect?.Invoke(this, new RedirectEventArgs(RedirectPage.PaymentRetrieveFailed)
                { TransactionId = transactionId, TransactionReason = reason });
            return;
        }

        RedirectToPageByTransaction(transactionId, transaction);
    }

    public void RedirectToPageByTransaction(Guid transactionId, TransactionDetails transaction)
    {
        var ibanBinding = transaction.Reason == TransactionReason.BindTokenByIban;
        // For example, a Canceled BindTokenByIban transaction goes to IbanBindingFailed and a
        // Canceled payment goes to PaymentNotSuccessful; any status other than Success or Canceled
        // counts as not yet completed.
        var page = transaction.Status switch
        {
            TransactionStatus.Success => ibanBinding ? RedirectPage.IbanBindingCompleted : RedirectPage.PaymentCompleted,
            TransactionStatus.Canceled => ibanBinding ? RedirectPage.IbanBindingFailed : RedirectPage.PaymentNotSuccessful,
            _ => RedirectPage.PaymentNotYetCompleted
        };
        // Unlike the failure path, this event also carries the transaction itself.
        Redirect?.Invoke(this, new RedirectEventArgs(page)
            { TransactionId = transactionId, TransactionReason = transaction.Reason, Transaction = transaction });
    }
}
