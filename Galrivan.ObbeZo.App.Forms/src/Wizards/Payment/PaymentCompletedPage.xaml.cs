/*
 * Ends the payment wizard for one transaction. The constructor resolves a view model from the
 * app's service provider and gives it the transaction and its invoice id. It then sets navigation
 * commands on the view model, which it can call to move on to balance, debt or OV pass pages. Each
 * command pushes its page on the main thread, whatever thread the view model calls it from. Card
 * visibility is decided once, from the transaction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.RechargeBalance;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;

/// <summary>
/// Payment complete page
/// </summary>
[ExcludeFromCodeCoverage]
public partial class PaymentCompletedPage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    /// <summary>
    /// Backs IsCardVisible so XAML bindings are notified when it changes; it reads false until the
    /// constructor assigns it.
    /// </summary>
    public static readonly BindableProperty IsCardVisibleProperty = BindableProperty.Create("IsCardVisible", typeof(bool),
        typeof(PaymentCompletedPage));

    private readonly PaymentCompletedPageViewModel _paymentCompletedPageViewModel;

    /// <summary>
    /// Payment complete page.
    /// </summary>
    public PaymentCompletedPage(TransactionDetails transaction)
    {
        InitializeComponent();

        _paymentCompletedPageViewModel = Startup.ServiceProvider.GetService<PaymentCompletedPageViewModel>();
        _paymentCompletedPageViewModel.TransactionDetails = transaction;
        _paymentCompletedPageViewModel.TransactionId = transaction.InvoiceId;
        // The decimal the view model passes when it runs this command becomes the balance shown on
        // the recharged-balance page.
        _paymentCompletedPageViewModel.NavigateToShowNewBalancePageCommand = new Command<decimal>(balance =>
        {
            MainThread.BeginInvokeOnMainThread(async void () => { await Navigation.PushAsync(new ShowRechargedBalancePage(balance)).ConfigureAwait(false); });
        });
        _paymentCompletedPageViewModel.NavigateToShowNewBalanceFailedPageCommand = new Command(() =>
        {
            MainThread.BeginInvokeOnMainThread(async void () => { await Navigation.PushAsync(new ShowRechargedBalanceFailedPage()).ConfigureAwait(false); });
        });
        _paymentCompletedPageViewModel.NavigateToSettleDebtCompletedExtraInformationCommand = new Command(() =>
        {
            MainThread.BeginInvokeOnMainThread(async void () => { await Navigation.PushAsync(new SettleDebtCompletedExtraInformationPage()).ConfigureAwait(false); });
        });
        // Unlike the other commands, this one awaits its navigation, so the AsyncRelayCommand
        // stays busy until the push finishes.
        _paymentCompletedPageViewModel.ContinueBuyDigitalOvPas = new AsyncRelayCommand<Guid>(async orderId =>
        {
            // The wallet view model is resolved and initialized with the order id before either
            // page is created.
            var ovPasWalletViewModel = Startup.ServiceProvider.GetRequiredService<OvPasWalletViewModel>();
            ovPasWalletViewModel.Initialize(orderId, false);

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // iOS gets the add-to-wallet page; every other platform gets the Google request
                // page.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Navigation.PushAndClearNavigationStackAsync(new OvPasAddToWalletPage()).ConfigureAwait(false);
                }
                else
                {
                    await Navigation.PushAndClearNavigationStackAsync(new GoogleOvPasRequestPage()).ConfigureAwait(false);
                }
            });
        });
        _paymentCompletedPageViewModel.ContinueBuyPhysicalOvPas = new Command(() =>
        {
            MainThread.BeginInvokeOnMainThread(async void () => { await Navigation.PushAndClearNavigationStackAsync(new BuyPhysicalOvPasCompletedPage()).ConfigureAwait(false); });
        });

        // The pattern is true when BuyOvPasType is null, so a plain recharge with no OV pass type
        // shows the card, while an OV pass purchase hides it.
        IsCardVisible = transaction is not { BuyOvPasType: not null };
        BindingContext = _paymentCompletedPageViewModel;
    }

    public bool IsCardVisible
    {
        get => (bool)GetValue(IsCardVisibleProperty);
        set => SetValue(IsCardVisibleProperty, value);
    }
}
