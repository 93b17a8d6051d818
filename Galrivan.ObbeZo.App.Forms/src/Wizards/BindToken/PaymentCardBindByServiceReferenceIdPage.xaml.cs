/*
 * Hosts a modal wizard step that binds a payment card by service reference id, with binding and
 * status checks done by a view model taken from the app's service provider. The page supplies that
 * view model's commands. The next command binds the card and, on success, moves to the
 * personalization step. The failure command opens the failed page with the reference id and
 * amount. Both navigations clear the navigation stack.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class PaymentCardBindByServiceReferenceIdPage : BaseModalPage, IRequirePaymentCardRefresh
{
    private readonly PaymentCardBindByServiceReferenceIdPageViewModel _viewModel;

    public PaymentCardBindByServiceReferenceIdPage()
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<PaymentCardBindByServiceReferenceIdPageViewModel>();
        _viewModel.NavigatedToPage();
        _viewModel.NavigateToFailedPageCommand = new Command<ServiceReferenceIdAndAmountInCentsEventArgs>(args =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAndClearNavigationStackAsync(new PaymentCardBindByServiceReferenceIdFailedPage(args.ServiceReferenceId, args.AmountInCents), true).ConfigureAwait(false);
            });
        });
        _viewModel.NextCommand = new AsyncRelayCommand(NextTapped);
        BindingContext = _viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, so the error message is refreshed after returning from another
        // page.
        _viewModel.CheckCardStatusAndSetErrorMessage();
        InfoButton.InfoButtonTapped += OnSrfidInfoTapped;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        InfoButton.InfoButtonTapped -= OnSrfidInfoTapped;
    }

    private async Task NextTapped()
    {
        await _viewModel.BindPaymentCardAsync().ConfigureAwait(false);
        if (_viewModel.BindingPaymentCardSuccessful)
        {
            // The awaited bind uses ConfigureAwait(false), so this method may resume off the UI
            // thread; token setup and navigation are therefore posted to the main thread.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var token = new TokenSummaryWithXtat();
                // Without a response, the token is passed on with no Xbot set.
                if (_viewModel.AddedTokenResponse != null)
                {
                    token.Xbot = _viewModel.AddedTokenResponse.Xbot;
                }

                _viewModel.SetPaymentCard(token);
                await Navigation.PushAndClearNavigationStackAsync(new PaymentCardPersonalizationMediumTypePage(), true);
            });
        }
    }

    private async void OnSrfidInfoTapped(object sender, EventArgs e)
    {
        // Detaching before the push stops repeated taps from opening several help pages;
        // OnAppearing reattaches it when this page shows again.
        InfoButton.InfoButtonTapped -= OnSrfidInfoTapped;
        await Navigation.PushAsync(new ServiceReferenceIdHelpPage()).ConfigureAwait(false);
    }
}
