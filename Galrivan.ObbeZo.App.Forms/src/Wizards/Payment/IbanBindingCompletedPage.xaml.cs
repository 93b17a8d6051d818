/*
 * Shows the confirmation step after an IBAN binding finishes. The constructor resolves its view
 * model and services from the app's service provider and hands it the transaction. It builds a
 * provisional payment card from the transaction's token and wires two navigation commands: one to
 * continue to naming the card, one to skip ahead. The Lottie animation is switched on by a short
 * async task started first.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Options;
using Microsoft.Maui.ApplicationModel;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;

[ExcludeFromCodeCoverage]
public partial class IbanBindingCompletedPage : IRequirePaymentCardRefresh
{
    private readonly IbanBindingCompletedPageViewModel _ibanBindingCompletedPageViewModel;
    private readonly ITimeService _timeService;
    private readonly IOptions<BindTokenOptions> _bindTokenOptions;

    private Task InitializeLottie { get; set; }

    // ctor
    public IbanBindingCompletedPage(TransactionDetails transaction)
    {
        InitializeComponent();

        // Runs synchronously only up to the delay, so construction continues while the task waits;
        // the task is kept in the property, not awaited.
        InitializeLottie = InitializeLottieAsync();

        _ibanBindingCompletedPageViewModel = Startup.ServiceProvider.GetService<IbanBindingCompletedPageViewModel>();
        _ibanBindingCompletedPageViewModel.TransactionDetails = transaction;

        _timeService = Startup.ServiceProvider.GetService<ITimeService>();
        _bindTokenOptions = Startup.ServiceProvider.GetService<IOptions<BindTokenOptions>>();

        // The provisional card expires one configured term after the time service's current time;
        // with a 30-day term it ends 30 days from now.
        var tokenWithXtat = new TokenSummaryWithXtat { Xbot = transaction.Token.Xbot, IsProvisional = true, ProvisionalFinalTravelDate = _timeService.Now.Add(_bindTokenOptions.Value.ProvisionalTokenTerm) };

        _ibanBindingCompletedPageViewModel.SetPaymentCard(tokenWithXtat);

        _ibanBindingCompletedPageViewModel.NextButtonCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () => await Navigation.PushAsync(new PaymentCardPersonalizeNamePage())));

        // Skipping personalization goes straight to notification preferences and clears the
        // navigation stack instead of pushing onto it.
        _ibanBindingCompletedPageViewModel.SkipPersonalizationCommand =
            new Command(() => MainThread.BeginInvokeOnMainThread(async () => await Navigation.PushAndClearNavigationStackAsync(new CardNotificationPreferencesPage())));

        // Set last, so bindings first read a view model that already has its card and both
        // commands.
        BindingContext = _ibanBindingCompletedPageViewModel;
    }

    private async Task InitializeLottieAsync()
    {
        // Adding a small delay to become visible after animation starts
        await Task.Delay(50);

        // Enabling starts playback.
        LottieAnimation.IsAnimationEnabled = true;
    }
}
