/*
 * Shows a failed-payment page and offers two ways on from it. The constructor resolves the view
 * model and gives it the failed transaction and a retry command, then binds the page to it.
 * Retrying pushes a follow-up page chosen by the StartPaymentOptions value. Paying later clears
 * the payment session and closes the modal.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;

using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Implementation.Api;
using Implementation.Model.Options;
using Implementation.ViewModels.Pages.Wizards.Payment;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Implementation.ViewModels.Patterns;
using Wizards.Debt;
using Wizards.BindToken;
using Wizards.BindToken.Common;
using Shared.Extensions;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentNotSuccessfulPage
{
    /// <summary>
    /// Resolved once in the constructor and then read by both the retry path and the pay-later
    /// path.
    /// </summary>
    private readonly PaymentNotSuccessfulPageViewModel _paymentNotSuccessfulPageViewModel;

    public PaymentNotSuccessfulPage(TransactionDetails transaction)
    {
        InitializeComponent();

        _paymentNotSuccessfulPageViewModel = Startup.ServiceProvider.GetService<PaymentNotSuccessfulPageViewModel>();
        // Assigned before BindingContext is set below, so the bindings are evaluated against a
        // model that already holds the transaction.
        _paymentNotSuccessfulPageViewModel.TransactionDetails = transaction;
        // The retry option arrives as the command parameter and is passed straight to
        // RestartPaymentSession.
        _paymentNotSuccessfulPageViewModel.RetryCommand = new AsyncRelayCommand<StartPaymentOptions>(async options =>
        {
            await RestartPaymentSession(options);
        });

        BindingContext = _paymentNotSuccessfulPageViewModel;

        PayLaterButton.Command = new Command(PayLaterButtonTapped);
    }

    private async Task RestartPaymentSession(StartPaymentOptions startPaymentOptions)
    {
        // Every push runs inside InvokeOnMainThreadAsync, so navigation happens on the UI thread
        // whichever thread the command continues on.
        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            switch (startPaymentOptions)
            {
                case StartPaymentOptions.RechargeBalance:
                    await Navigation.PushAsync(new ChangeBalancePage(ChangeBalanceMode.Recharge))
                        .ConfigureAwait(false);
                    break;
                case StartPaymentOptions.SettleDebt:
                    await Navigation.PushAsync(new BlockedPaymentCardDebtCausePage())
                        .ConfigureAwait(false);
                    break;
                case StartPaymentOptions.BuyDigitalOvPas:
                    await Navigation.PushAsync(new DigitalOvPasOverviewPage()).ConfigureAwait(false);
                    break;
                case StartPaymentOptions.BuyPhysicalOvPas:
                    // This is the only branch that passes on the failed transaction's details.
                    await Navigation.PushAsync(new OvPasOverviewPage(ovPasDetails: null, rechargeBalanceAmount: null, transactionDetails: 
                        _paymentNotSuccessfulPageViewModel.TransactionDetails)).ConfigureAwait(false);
                    break;
                case StartPaymentOptions.BindTokenByIban:
                    await Navigation.PushAsync(new BindTokenByIbanPage());
                    break;
                default:
                    // The throw happens inside the awaited lambda, so it reaches the caller
                    // through the task returned by RestartPaymentSession.
                    throw new ArgumentOutOfRangeException(nameof(startPaymentOptions));
            }
        });
    }

    private void PayLaterButtonTapped()
    {
        // The session is cleared before the modal is dismissed.
        _paymentNotSuccessfulPageViewModel.ClearPaymentSession();

        // The returned task is not awaited, so this method returns before the pop completes.
        MainThread.InvokeOnMainThreadAsync(async () =>
        {
            await Navigation.PopModalSafeAsync().ConfigureAwait(false);
        });
    }
}
