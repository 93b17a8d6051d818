/*
 * Code-behind for a modal page that gets its view model from the app's service provider, fills the
 * view model's command properties with navigation actions, and then makes it the binding context.
 * Each command picks a destination page from the view model's feature flags, or from the card type
 * passed as the command parameter, and queues the push on the main thread. The commands are
 * assigned before BindingContext is set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardsOverviewPage : BaseModalPage, IRequirePaymentCardRefresh
    {
        /// <summary>
        /// Set once in the constructor and captured by every command below, so the flags are read
        /// each time a command runs.
        /// </summary>
        private readonly CardsOverviewPageViewModel _viewModel;

        public CardsOverviewPage()
        {
            InitializeComponent();
            _viewModel = Startup.ServiceProvider.GetService<CardsOverviewPageViewModel>();
            _viewModel!.OpenPaymentCardAddPage = new Command(param =>
            {
                // The parse result is ignored. If the parameter's text matches no CardType name,
                // cardType keeps the enum's default value and is routed by that value. For
                // example, a parameter of "Debit" leads to ChooseBankPage.
                Enum.TryParse(param.ToString(), out CardType cardType);

                if (cardType == CardType.Debit)
                {
                    // The push is queued on the UI thread, so the command returns before
                    // navigation has happened.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PushAsync(new ChooseBankPage()).ConfigureAwait(false);
                    });
                }
                else
                {
                    // Non-debit cards go to PAN entry when this flag is on and to the
                    // already-traveled check otherwise. Both pages receive the parsed card type.
                    if (_viewModel.PanKoppelenEnabled)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await Navigation.PushAsync(new PaymentCardPanBasePage(cardType)).ConfigureAwait(false);
                        });
                    }
                    else
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await Navigation.PushAsync(new PaymentCardAlreadyTraveledCheckPage(cardType))
                                .ConfigureAwait(false);
                        });
                    }
                }
            });

            _viewModel!.OpenOvPasStartPage = new Command(OpenOvPasPage);
            _viewModel.OpenTestDigitalOvPas = new Command(OpenTestOvPasPage);
            _viewModel.OpenOvPasAddPage = new Command(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushAsync(new OvPasAddPage()).ConfigureAwait(false);
                });
            });

            BindingContext = _viewModel;
        }

        /// <summary>
        /// Starts the test digital pass flow. It initializes the wallet view model with a new Guid
        /// and true, then replaces the whole navigation stack: iOS gets the wallet page and every
        /// other platform gets the Google request page.
        /// </summary>
        private void OpenTestOvPasPage()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var vm = Startup.ServiceProvider.GetRequiredService<OvPasWalletViewModel>();
                vm.Initialize(Guid.NewGuid(), true);

                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Navigation.PushAndClearNavigationStackAsync(new OvPasAddToWalletPage());
                }
                else
                {
                    await Navigation.PushAndClearNavigationStackAsync(new GoogleOvPasRequestPage());
                }
            });
        }

        /// <summary>
        /// Routing: physical request with the pilot on goes to the type choice page; physical
        /// request without the pilot goes to the details form with a zero amount; otherwise the
        /// page depends on the balance flag below.
        /// </summary>
        private void OpenOvPasPage()
        {
            if (_viewModel.RequestPhysicalOvPasEnabled)
            {
                if (_viewModel.GoogleOrAppleOvPasPilotEnabled)
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PushAsync(new OvPasWhatTypePage()).ConfigureAwait(false);
                    });
                }
                else
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PushAsync(new OvPasDetailsFormPage(false, Money.Zero, null)).ConfigureAwait(false);
                    });
                }
            }
            else
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // Unlike the other branches, this flag is read only when the queued action
                    // runs, not when the command is invoked.
                    if (_viewModel.IsOrderOVpasWithBalanceEnabled)
                        await Navigation.PushAsync(new OvPasRechargeBalancePage(true, null)).ConfigureAwait(false);
                    else
                        await Navigation.PushAsync(new DigitalOvPasOverviewPage(Money.Zero)).ConfigureAwait(false);
                });
            }
        }
    }
}
