/*
 * Shows a page for renaming a payment card. The constructor resolves a view model from the service
 * provider, loads the given card into it, and wires the footer's save command and the navigation
 * bar's cancel command. While the page is visible, it refocuses the name entry whenever the view
 * model reports a failed name validation.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EditCardPage : BaseContentPage
{
    private readonly Action _retrievePaymentCardsAction;
    private readonly EditCardPageViewModel _editCardPageViewModel;

    public EditCardPage(TokenSummaryWithXtat paymentCardViewModel, Action retrievePaymentCardsAction)
    {
        InitializeComponent();

        _retrievePaymentCardsAction = retrievePaymentCardsAction;
        _editCardPageViewModel = Startup.ServiceProvider.GetService<EditCardPageViewModel>();
        _editCardPageViewModel.PaymentCardViewModel.MapTokenSummaryWithXtat(paymentCardViewModel);
        _editCardPageViewModel.SetDefaultValues();

        Footer.PrimaryButtonCommand = new AsyncRelayCommand(async () =>
        {
            await Save();
        });
        ObbeZoNavigationBar.CancelButtonCommand = new Command(() =>
        {
            _editCardPageViewModel.SetDefaultValues();
            Maui.FixesAndWorkarounds.KeyboardManager.HideKeyboard(NameEntry);
        });

        BindingContext = _editCardPageViewModel;
    }

    private void NameValidationFailed(object sender, EventArgs e)
    {
        NameEntry.Focus();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Paired with the unsubscribe in OnDisappearing, so each appearance attaches exactly one
        // handler.
        _editCardPageViewModel.NameValidationFailed += NameValidationFailed;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        _editCardPageViewModel.NameValidationFailed -= NameValidationFailed;
    }

    private async Task Save()
    {
        await _editCardPageViewModel.SavePaymentCardAsync().ConfigureAwait(false);

        // On failure the page stays open and the caller's list is not refreshed.
        if (_editCardPageViewModel.PersonalizePaymentCardNameSuccessful)
        {
            _retrievePaymentCardsAction.Invoke();

            // The earlier ConfigureAwait(false) lets this code continue off the UI thread, so
            // closing the modal is marshalled back to the main thread.
            await MainThread.InvokeOnMainThreadAsync(() => Navigation.PopModalSafeAsync(true)).ConfigureAwait(false);
        }
    }
}
