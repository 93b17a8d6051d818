/*
 * Runs the account-deletion screen: it gets its view model from the app's service provider, binds
 * to it, and hands button clicks to the view model's delete call. While the page is visible it
 * watches DeleteAccountSuccessful. When that turns true it replaces the navigation stack with
 * AccountDeletedPage. Handlers are attached in OnAppearing and detached in OnDisappearing, so they
 * are only live while the page is shown.
 */
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class DeleteAccountPage : BaseContentPage
{
    private readonly DeleteAccountPageViewModel _deleteAccountPageViewModel;

    public DeleteAccountPage()
    {
        InitializeComponent();

        _deleteAccountPageViewModel = Startup.ServiceProvider.GetService<DeleteAccountPageViewModel>();
        // NavigatedToPage runs once per page instance, before the view model becomes the binding
        // context.
        _deleteAccountPageViewModel.NavigatedToPage();

        BindingContext = _deleteAccountPageViewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // These subscriptions are paired with removals in OnDisappearing, so repeated appearances
        // do not stack duplicate handlers.
        _deleteAccountPageViewModel.PropertyChanged += DeleteAccountPageViewModel_PropertyChanged;
        DeleteAccountButton.Clicked += OnDeleteAccountClicked;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        DeleteAccountButton.Clicked -= OnDeleteAccountClicked;
        _deleteAccountPageViewModel.PropertyChanged -= DeleteAccountPageViewModel_PropertyChanged;
    }

    private void DeleteAccountPageViewModel_PropertyChanged(
        object? sender,
        System.ComponentModel.PropertyChangedEventArgs e)
    {
        // A change to false, or to any other property, is ignored.
        if (e.PropertyName == nameof(DeleteAccountPageViewModel.DeleteAccountSuccessful) &&
            _deleteAccountPageViewModel.DeleteAccountSuccessful)
        {
            // PropertyChanged may be raised off the UI thread, and navigation must run on it.
            MainThread.BeginInvokeOnMainThread(CompleteAccountDeletion);
        }
    }

    private async void OnDeleteAccountClicked(object? sender, EventArgs e)
    {
        // Nothing follows the await, so the thread it resumes on does not matter.
        await _deleteAccountPageViewModel.DeleteAccountAsync()
            .ConfigureAwait(false);
    }

    private static void CompleteAccountDeletion()
    {
        // Nothing happens if the running application is not this app's App type.
        if (Application.Current is App app)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Replace the navigation stack with the new page
                await app.MainPage.Navigation.PopToRootAsync();

                // After PopToRootAsync only the root page can remain. It is kept so it can be
                // removed once the new page sits above it.
                var remainingFirstPage = app.MainPage.Navigation.NavigationStack.FirstOrDefault();
                if (remainingFirstPage != null)
                {
                    // Push the account deleted page
                    var accountDeletedPage = new AccountDeletedPage();
                    await app.MainPage.Navigation.PushAsync(accountDeletedPage)
                        .ConfigureAwait(false);
                    // Remove the original first page after push
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Removing the root after the push keeps the stack from ever being empty.
                        // This is posted to the main thread because ConfigureAwait(false) may
                        // resume the code off it.
                        app.MainPage.Navigation.RemovePage(remainingFirstPage);
                    });
                }
                else
                {
                    var accountDeletedPage = new AccountDeletedPage();
                    await app.MainPage.Navigation.PushAsync(accountDeletedPage)
                        .ConfigureAwait(false);
                }
            });
        }
    }
}
