/*
 * Terms-of-service page that takes its view model from the app's service provider and wires the
 * view model's continue command to log the button press and request account creation, showing an
 * alert when that throws NoInternetException. The page listens to the view model's Continue event
 * only while it is visible. On a sign-up result it pushes the account-created page, then removes
 * the identity page and this page from the navigation stack so they no longer sit beneath it.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Exceptions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class TermsOfServicePage
{
    private readonly TermsOfServicePageViewModel _termsOfServicePageViewModel;

    public TermsOfServicePage()
    {
        InitializeComponent();

        _termsOfServicePageViewModel = Startup.ServiceProvider.GetService<TermsOfServicePageViewModel>();
        // Runs once, at construction, not on each appearance.
        _termsOfServicePageViewModel.NavigatedToPage();
        _termsOfServicePageViewModel.ContinueCommand = new AsyncRelayCommand(ContinueCommand);

        BindingContext = _termsOfServicePageViewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Pairs with the unsubscribe in OnDisappearing, so a hidden page ignores the event and
        // repeated appearances don't stack handlers.
        _termsOfServicePageViewModel.Continue += OnContinue;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        _termsOfServicePageViewModel.Continue -= OnContinue;
    }

    private async Task ContinueCommand()
    {
        try
        {
            _termsOfServicePageViewModel.AnalyticsService.LogButtonPressed(AppResources.TermsOfServicePage_Next);

            await _termsOfServicePageViewModel.OnCreateAccountAsync().ConfigureAwait(false);
        }
        catch (NoInternetException)
        {
            // After ConfigureAwait(false) the catch may run off the UI thread, so the alert is
            // sent to the main thread.
            MainThread.BeginInvokeOnMainThread(async () =>
                await DisplayAlert(AppResources.NoInternetTitle, AppResources.NoInternetMessage, AppResources.Ok).ConfigureAwait(false));
        }
    }

    private async void OnContinue(object? sender, AuthenticationActionEventArgs e)
    {
        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            // Any other action leaves navigation unchanged.
            if (e.AuthenticationAction == AuthenticationAction.SignUp)
            {
                await Navigation.PushAsync(new AccountCreatedPage()).ConfigureAwait(false);

                // Queued after the push, so the removed pages are ones beneath the new top page.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Only the first match is removed; nothing happens when none is on the stack.
                    var identityPage = Navigation.NavigationStack.FirstOrDefault(page => page is IdentityPage);

                    if (identityPage != null)
                    {
                        Navigation.RemovePage(identityPage);
                    }

                    var termsOfServicePage = Navigation.NavigationStack.FirstOrDefault(page => page is TermsOfServicePage);

                    if (termsOfServicePage != null)
                    {
                        Navigation.RemovePage(termsOfServicePage);
                    }
                });
            }
        }).ConfigureAwait(false);
    }
}
