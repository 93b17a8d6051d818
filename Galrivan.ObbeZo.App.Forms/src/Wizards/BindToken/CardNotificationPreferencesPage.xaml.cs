/*
 * Hosts the card notification preferences step, using a view model taken from the app service
 * provider as its binding context. Saving awaits the preference update and, only on success,
 * replaces the navigation stack with the card-added page. The bad-debt checkbox and
 * BadDebtPreferenceEnabled are synced both ways: user clicks start an update on a worker thread,
 * and view model changes are written back to the checkbox on the main thread.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CardNotificationPreferencesPage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    private readonly CardNotificationPreferencesPageViewModel _viewModel;

    public CardNotificationPreferencesPage()
    {
        InitializeComponent();

        // ObtainViewModel
        _viewModel = Startup.ServiceProvider.GetService<CardNotificationPreferencesPageViewModel>();
        
        // Register ViewModel Commands
        _viewModel.ActionSaveNotificationPreferences = new AsyncRelayCommand(async () =>
        {
            // ConfigureAwait(false) lets the rest of this lambda run off the UI thread, which is
            // why the navigation below is sent to the main thread.
            await _viewModel.UpdateTokenNotificationPreferencesAsync().ConfigureAwait(false);
            if (_viewModel.UpdatingPreferencesSuccessful)
                MainThread.BeginInvokeOnMainThread(async () =>
                    await Navigation.PushAndClearNavigationStackAsync(new CardAddedPage(paymentCard: _viewModel.PaymentCard)).ConfigureAwait(false));
        });

        _viewModel.NavigatedToPage();
        
        // Initialize Page BindingContext
        BindingContext = _viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        _viewModel.NavigatedToPage();
        _viewModel.PropertyChanged += CardNotificiationPreferencesPageViewModel_PropertyChanged;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        BadDebtNotificationCheckbox.CheckedChanged -= BadDebtNotificationCheckBox_CheckedChanged;
        _viewModel.PropertyChanged -= CardNotificiationPreferencesPageViewModel_PropertyChanged;
    }

    private void BadDebtNotificationCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        Task.Run(() => _viewModel.UpdateBadDebtPreference());
    }

    private void UpdateBadDebtNotificationSwitch()
    {
        // Detaching first stops this code-driven IsChecked change from firing the handler and
        // sending the same value back to the view model.
        BadDebtNotificationCheckbox.CheckedChanged -= BadDebtNotificationCheckBox_CheckedChanged;
        BadDebtNotificationCheckbox.IsChecked = _viewModel.BadDebtPreferenceEnabled;
        BadDebtNotificationCheckbox.CheckedChanged += BadDebtNotificationCheckBox_CheckedChanged;
    }

    private void CardNotificiationPreferencesPageViewModel_PropertyChanged(object sender,
        PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(_viewModel.BadDebtPreferenceEnabled))
        {
            // The event may arrive from the worker thread started in the checkbox handler, so the
            // control is only touched on the main thread.
            MainThread.BeginInvokeOnMainThread(UpdateBadDebtNotificationSwitch);
        }
    }
}
