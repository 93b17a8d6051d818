/*
 * Shows the page that follows a completed card binding. The constructor copies the account
 * response's default personalization, plus a summary carrying only its Xbot, into a view model
 * from the app's service provider. It then wires two commands to navigation and binds the view
 * model. Next pushes the name personalization page, while skip goes to notification preferences
 * through the stack-clearing push extension. A Lottie animation is enabled shortly after
 * construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
public partial class PanBindingCompletedPage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    private readonly PanBindingCompletedPageViewModel _panBindingCompletedPageViewModel;
    private Task InitializeLottie { get; set; }

    public PanBindingCompletedPage(PassengerAccountsResponseData passengerAccountsResponseData)
    {
        InitializeComponent();

        // Begin loading the animation during the constructor (this begins immediately)
        InitializeLottie = InitializeLottieAsync();

        // Create view model
        _panBindingCompletedPageViewModel = Startup.ServiceProvider.GetService<PanBindingCompletedPageViewModel>();

        // SetValuesFromArguments.
        _panBindingCompletedPageViewModel.TokenPersonalization = passengerAccountsResponseData.DefaultTokenPersonalization;
        // Only Xbot is copied, so the summary's other properties keep their default values.
        var tokenSummary = new TokenSummaryWithXtat
        {
            Xbot = passengerAccountsResponseData.Xbot
        };
        _panBindingCompletedPageViewModel.SetPaymentCard(tokenSummary);

        // Set Button Commands
        _panBindingCompletedPageViewModel.NextButtonCommand = new Command(() =>
        {
            // Navigation is marshalled onto the main thread because pushing a page changes the UI.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(new PaymentCardPersonalizeNamePage());
            });
        });

        _panBindingCompletedPageViewModel.SkipPersonalizationCommand = new Command(() =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAndClearNavigationStackAsync(new CardNotificationPreferencesPage());
            });
        });

        // Page bind.
        BindingContext = _panBindingCompletedPageViewModel;
    }

    private async Task InitializeLottieAsync()
    {
        // Small delay to ensure the UI is fully rendered.
        await Task.Delay(50);
        // Runs about 50 ms after the constructor starts this task; until then the animation keeps
        // whatever state the markup gives it.
        LottieAnimation.IsAnimationEnabled = true;
    }
}
