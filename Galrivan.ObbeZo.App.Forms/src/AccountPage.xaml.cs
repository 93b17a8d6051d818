/*
 * Backs the account tab page by resolving its view model from the service provider, giving it
 * commands that open settings, notifications, licenses, account deletion and test pages, and
 * making it the binding context. Account details are requested once when the page is built, while
 * the view model's Initialize and OnDisappearing hooks run on each appearance and disappearance.
 * Sign-out is confirmed here before being passed to the view model, which can later run
 * CompleteSignOut to reset navigation to the identity page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.Settings;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccountPage : TabContentPage
{
    /// <summary>
    /// Assigned once in the constructor and used by the lifecycle overrides and the sign-out
    /// handler.
    /// </summary>
    private readonly AccountPageViewModel _accountPageViewModel;

    public AccountPage()
    {
        InitializeComponent();
        _accountPageViewModel = Startup.ServiceProvider.GetService<AccountPageViewModel>();
        // Each handler is wrapped in a plain Command. CompleteSignOut alone is an
        // AsyncRelayCommand, so its returned Task is awaited.
        _accountPageViewModel.NotificationsCommand = new Command(OpenNotificationsAsync);
        _accountPageViewModel.SettingsCommand = new Command(OpenSettingsAsync);
        _accountPageViewModel.LicensesCommand = new Command(OpenLicensesAsync);
        _accountPageViewModel.SignOutCommand = new Command(SignOutAsync);
        _accountPageViewModel.DeleteAccountCommand = new Command(DeleteAccountAsync);
        _accountPageViewModel.CompleteSignOut = new AsyncRelayCommand(CompleteSignOutAsync);
        _accountPageViewModel.TestingSettingsCommand = new Command(OpenTestingSettingsPageAsync);
        BindingContext = _accountPageViewModel;
        // Runs only when the page is constructed, unlike Initialize, which runs on every
        // appearance.
        _accountPageViewModel.RetrieveAccountDetailsCommand.Execute(null);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        _accountPageViewModel.Initialize();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        _accountPageViewModel.OnDisappearing();
    }

    private async void DeleteAccountAsync()
    {
        await Navigation.PushAsync(new DeleteAccountPage()).ConfigureAwait(false);
    }

    private async void OpenNotificationsAsync()
    {
        await Navigation.PushSingleAsync(new NotificationSettingsPage()).ConfigureAwait(false);
    }

    private async void OpenSettingsAsync()
    {
        await Navigation.PushAsync(new SettingsPage()).ConfigureAwait(false);
    }

    private async void OpenLicensesAsync()
    {
        var navStyle = ResourceDictionaryHelper
            .GetResourceValue<Style>("ModalNavigationPage");

        // Licenses open modally, styled with the ModalNavigationPage style looked up from
        // resources.
        await this.PushModalAsync(new LicensesPage(), navStyle: navStyle)
            .ConfigureAwait(false);
    }

    private async void OpenTestingSettingsPageAsync()
    {
        await Navigation.PushAsync(new TestPage()).ConfigureAwait(false);
    }

    private async void SignOutAsync()
    {
        _accountPageViewModel.AnalyticsService.LogButtonPressed(AppResources.SignOut);
        var result = await DisplayAlert(AppResources.SignOut, AppResources.SignOutBevestigingTekst,
            AppResources.SignOut, AppResources.Cancel).ConfigureAwait(false);
        // Sign-out continues only when the confirm button is chosen, because DisplayAlert returns
        // false for Cancel.
        if (result)
        {
            await _accountPageViewModel.SignOutAsync().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// When the current application is not App, this returns a completed Task and does not
    /// navigate.
    /// </summary>
    private static Task CompleteSignOutAsync()
    {
        var current = Application.Current;
        if (current is App app)
        {
            return Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // After popping to root, IdentityPage is inserted beneath the root and the root is
                // popped, which leaves IdentityPage as the only page. If the stack is empty,
                // IdentityPage is pushed instead.
                await app.MainPage.Navigation.PopToRootAsync();
                var firstPage = app.MainPage.Navigation.NavigationStack.FirstOrDefault();

                if (firstPage is not null)
                {
                    app.MainPage.Navigation.InsertPageBefore(new IdentityPage(), firstPage);
                    await app.MainPage.Navigation.PopAsync().ConfigureAwait(false);
                }
                else
                {
                    await app.MainPage.Navigation.PushAsync(new IdentityPage()).ConfigureAwait(false);
                }
            });
        }
        return Task.CompletedTask;
    }
}
