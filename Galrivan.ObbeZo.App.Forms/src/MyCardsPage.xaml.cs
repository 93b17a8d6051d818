/*
 * Wires the cards screen to its view model: the constructor resolves MyCardsPageViewModel from the
 * service provider and assigns page-level commands to its command properties. When the bound view
 * invokes those commands, control comes back here and the page opens the matching modal or stacked
 * page. Most card actions carry a predicate that is false while IsRefreshing is true. Two boolean
 * flags stop repeated taps from opening the cards overview or order pages twice. The constructor
 * also sets the binding context and loads a Lottie background animation chosen by the current
 * theme.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using SkiaSharp.Extended.UI.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.Settings;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.CancelOvPas;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyCardsPage: TabContentPage
{
    /// <summary>
    /// Set once in the constructor; every command below and the binding context read from this
    /// instance.
    /// </summary>
    private readonly MyCardsPageViewModel _myCardsPageViewModel;
    /// <summary>
    /// Set just before CardsOverviewPage is pushed and cleared after that push completes, so a
    /// second tap during the push returns early.
    /// </summary>
    private bool _isOpeningCardsOverviewPage;
    /// <summary>
    /// Does the same job as the flag above, for OrderCardsPage.
    /// </summary>
    private bool _isOpeningOrderCardsPage;

    public MyCardsPage()
    {
        InitializeComponent();

        // GetService returns null when the type is not registered, and the assignments below would
        // then throw.
        _myCardsPageViewModel = Startup.ServiceProvider.GetService<MyCardsPageViewModel>();
        // Sends the card's add tap through BindPaymentCardTapped, so it shares OpenPageAsync's
        // flag with AddCardCommand.
        _myCardsPageViewModel.PaymentCardWithMessageViewModel.PaymentCardViewModel.AddClickedCommand =
            new Command(() => { BindPaymentCardTapped(null, EventArgs.Empty); });
        // The three message commands push their page through PushPageModalAsync, which applies the
        // ModalNavigationPage style.
        _myCardsPageViewModel.PaymentCardWithMessageViewModel.PaymentCardMessageViewModel.BlockedInfoCommand =
            new Command(async void () =>
            {
                await PushPageModalAsync(new BlockedPaymentCardDebtCausePage()).ConfigureAwait(false);
            });
        _myCardsPageViewModel.PaymentCardWithMessageViewModel.PaymentCardMessageViewModel.BlockedActionCommand =
            new Command(async void () =>
            {
                await PushPageModalAsync(new BlockedPaymentActionPage()).ConfigureAwait(false);
            });
        _myCardsPageViewModel.PaymentCardWithMessageViewModel.PaymentCardMessageViewModel.BalanceToLowCommand =
            new Command(async void () =>
            {
                await PushPageModalAsync(new ChangeBalancePage()).ConfigureAwait(false);
            });

        // The predicate is false while IsRefreshing is true, and the same predicate is given to
        // the seven commands that follow.
        _myCardsPageViewModel.OpenNotificationsCommand = new AsyncRelayCommand(OpenNotificationsAsync,
            () => !_myCardsPageViewModel.IsRefreshing);
        _myCardsPageViewModel.ShowPaymentsCommand = new Command(ShowPaymentsAsync,
            () => !_myCardsPageViewModel.IsRefreshing);
        _myCardsPageViewModel.ShowProductsCommand = new Command(ShowProductsAsync,
            () => !_myCardsPageViewModel.IsRefreshing);
        _myCardsPageViewModel.RequestWithdrawCommand = new Command(ShowRequestWithdrawAsync,
            () => !_myCardsPageViewModel.IsRefreshing);
        _myCardsPageViewModel.LoadBalanceCommand = new Command(LoadBalanceAsync,
            () => !_myCardsPageViewModel.IsRefreshing);
        _myCardsPageViewModel.EditCommand = new Command(EditSelectedPaymentCardAsync,
            () => !_myCardsPageViewModel.IsRefreshing);
        _myCardsPageViewModel.CancelOvPasCommand = new Command(CancelOvPasAsync,
            () => !_myCardsPageViewModel.IsRefreshing);
        _myCardsPageViewModel.UnbindPaymentCardCommand = new Command(UnbindSelectedPaymentCardAsync,
            () => !_myCardsPageViewModel.IsRefreshing);
        // These two commands have no refresh predicate and rely on the opening flags instead.
        _myCardsPageViewModel.AddCardCommand = new Command(async void () => await OpenPageAsync().ConfigureAwait(false));
        _myCardsPageViewModel.OrderCardsCommand = new Command(async void () => await OpenOrderCardsPageAsync().ConfigureAwait(false));
        _myCardsPageViewModel.AddCardDetailsCommand = new Command(async void () =>
        {
            // SelectedPaymentCard is read when the command runs, not when it is built, so the page
            // opens for whichever card is selected at that moment.
            await PushPageModalAsync(new AccountDataIntroPage(_myCardsPageViewModel.PaymentCardWithMessageViewModel.SelectedPaymentCard.Xtat));
        });
        // The boolean argument is false for viewing the account data and true for the delete
        // command below.
        _myCardsPageViewModel.RetrieveCardDetailsCommand = new Command(async void () => await PushPageModalAsync(
            new ViewAccountDataPage(_myCardsPageViewModel.PaymentCardWithMessageViewModel.SelectedPaymentCard.Xtat, false)));
        _myCardsPageViewModel.DeleteAccountDataCommand = new Command(async void () => await PushPageModalAsync(new ViewAccountDataPage(
            _myCardsPageViewModel.PaymentCardWithMessageViewModel.SelectedPaymentCard.Xtat, true)));

        // All commands are assigned before the binding context is set, so the first binding pass
        // already sees them.
        BindingContext = _myCardsPageViewModel;

        // The theme's friendly name is placed between the fixed prefix and ".json", so each theme
        // loads its own animation file.
        var currentTheme = Startup.ServiceProvider.GetService<Implementation.Services.ITheme>()
            .CurrentThemeResourceFriendlyName();

        BackgroundAnimation.Source = new SKFileLottieImageSource
        {
            File = "OnBoarding/add_card_step_instruction_tap_" + currentTheme + ".json"
        };
    }

    /// <summary>
    /// Has an event-handler signature. Sender and arguments are ignored, which lets the add command
    /// call it with null.
    /// </summary>
    private async void BindPaymentCardTapped(object sender, EventArgs e)
    {
        await OpenPageAsync().ConfigureAwait(false);
    }

    private async Task OpenPageAsync()
    {
        // Returns at once while an earlier call is still awaiting its push.
        if (_isOpeningCardsOverviewPage)
        {
            return;
        }

        _isOpeningCardsOverviewPage = true;
        await this.PushModalAsync(new CardsOverviewPage())
            .ConfigureAwait(false);

        _isOpeningCardsOverviewPage = false;
    }

    private async Task OpenOrderCardsPageAsync()
    {
        if (_isOpeningOrderCardsPage)
        {
            return;
        }

        _isOpeningOrderCardsPage = true;
        await this.PushModalAsync(new OrderCardsPage())
            .ConfigureAwait(false);

        _isOpeningOrderCardsPage = false;
    }

    private async void UnbindSelectedPaymentCardAsync()
    {
        // Logged before the confirmation, so cancelled attempts are recorded too.
        _myCardsPageViewModel.AnalyticsService.LogButtonPressed(AppResources.UnbindPaymentCard);

        // DisplayAlert yields true only for the accept button (Unbind), so unbinding runs only
        // after explicit confirmation.
        if (await DisplayAlert(AppResources.DeletePaymentCardQuestionTitle, AppResources.DeletePaymentCardQuestion,
                AppResources.Unbind, AppResources.Cancel).ConfigureAwait(false))
            await _myCardsPageViewModel.UnbindSelectedMediumAsync().ConfigureAwait(false);
    }

    private async void EditSelectedPaymentCardAsync()
    {
        _myCardsPageViewModel.AnalyticsService.LogButtonPressed(AppResources.EditPaymentCard);

        var style = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");

        // The callback lets EditCardPage run RefreshPaymentCardsCommand with a null parameter.
        await this.PushModalAsync(
              new EditCardPage(_myCardsPageViewModel.PaymentCardWithMessageViewModel.SelectedPaymentCard, () =>
                  _myCardsPageViewModel.RefreshPaymentCardsCommand.Execute(null)), style: style)
            .ConfigureAwait(false);
    }

    private async void CancelOvPasAsync()
    {
        // The sign of Balance picks the page: 0 opens CancelOvPasPage, -5 opens the
        // negative-balance page and 12 opens the positive-balance page.
        if (_myCardsPageViewModel.PaymentCardWithMessageViewModel.SelectedPaymentCard.Balance == 0)
            await this.PushModalAsync(new CancelOvPasPage()).ConfigureAwait(false);
        else if (_myCardsPageViewModel.PaymentCardWithMessageViewModel.SelectedPaymentCard.Balance < 0)
            await this.PushModalAsync(new CancelOvPasPageNegativeBalance()).ConfigureAwait(false);
        else
            await this.PushModalAsync(new CancelOvPasPagePositiveBalance()).ConfigureAwait(false);
    }

    private async void LoadBalanceAsync()
    {
        // Opens the page without a mode argument, unlike ShowRequestWithdrawAsync, which passes
        // ChangeBalanceMode.Withdraw.
        await this.PushModalAsync(new ChangeBalancePage()).ConfigureAwait(false);
    }

    private async void ShowPaymentsAsync()
    {
        // Payments and products are pushed onto the navigation stack, not shown modally.
        await Navigation.PushAsync(new PaymentsPage()).ConfigureAwait(false);
    }

    private async void ShowProductsAsync()
    {
        await Navigation.PushAsync(new ProductsPage()).ConfigureAwait(false);
    }

    private async void ShowRequestWithdrawAsync()
    {
        await this.PushModalAsync(new ChangeBalancePage(ChangeBalanceMode.Withdraw)).ConfigureAwait(false);
    }

    private async Task OpenNotificationsAsync()
    {
        await Navigation.PushSingleAsync(new NotificationSettingsPage()).ConfigureAwait(false);
    }
    
    /// <summary>
    /// Shared by the message commands and the card-details commands so their modals use the same
    /// ModalNavigationPage style.
    /// </summary>
    private async Task PushPageModalAsync(Page page)
    {
        var style = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");
        await this.PushModalAsync(page, style: style)
            .ConfigureAwait(false);
    }
}
