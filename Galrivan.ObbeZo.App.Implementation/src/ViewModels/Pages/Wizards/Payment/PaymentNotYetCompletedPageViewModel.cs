/*
 * Backs the page shown while the outcome of a payment is still unknown and lets the user check it
 * again. TransactionId and TransactionReason must be set before the check runs. The command
 * fetches the transaction and, when it is a pass purchase, finishes the order first. It then asks
 * the redirect service to open the page that matches the transaction.
 */
using CommunityToolkit.Mvvm.Input;
using System.Globalization;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;

public class PaymentNotYetCompletedPageViewModel : BasePageViewModel
{
    private bool _showTechnicalError;
    private bool _isLoading;

    public string MainText => AppResources.PaymentNotYetCompletedPage_MainText;

    public string SubText => AppResources.PaymentNotYetCompletedPage_SubText;

    public System.Guid TransactionId { get; set; }

    public TransactionReason TransactionReason { get; set; }

    public bool ShowTechnicalError
    {
        get => _showTechnicalError;
        set => SetProperty(ref _showTechnicalError, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public ICommand CheckPaymentButtonCommand { get; set; }

    public PaymentNotYetCompletedPageViewModel(
        IAnalyticsService analyticsService,
        ITransactions transactions,
        IPaymentRedirectService paymentRedirectService,
        OvPasOverviewPageViewModel ovPasOverviewPageViewModel
    )
        : base(analyticsService)
    {
        CheckPaymentButtonCommand = new AsyncRelayCommand(async () =>
        {
            try
            {
                IsLoading = true;
                // Clears any earlier error before the new check starts.
                ShowTechnicalError = false;

                var transaction =
                    await transactions.GetTransactionAsync(TransactionId, TransactionReason).ConfigureAwait(false);

                // For a pass purchase, the overview view model is initialized with the transaction
                // and the order is finished before the redirect. OrderId must parse as a GUID.
                if (transaction.Reason == TransactionReason.BuyOvPas)
                {
                    ovPasOverviewPageViewModel.Initialize(transaction);
                    await ovPasOverviewPageViewModel.FinishOrderAsync(Guid.Parse(transaction.OrderId, System.Globalization.CultureInfo.InvariantCulture));
                }
                paymentRedirectService.RedirectToPageByTransaction(TransactionId, transaction);
            }
            catch (Exception)
            {
                // Any failure, including a failed fetch or an OrderId that is not a GUID, shows
                // the error and ends the loading state.
                ShowTechnicalError = true;
                IsLoading = false;
            }
        });
    }
}
