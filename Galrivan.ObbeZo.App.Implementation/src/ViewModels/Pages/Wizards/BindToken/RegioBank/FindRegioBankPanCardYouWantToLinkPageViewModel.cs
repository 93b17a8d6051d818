/*
 * Backs the page whose next button starts PAN card binding via IPanBindingService. The service
 * gets a callback that sets the technical error text here. Setting ErrorMessage also notifies the
 * computed ShowErrorMessage, so the error view appears or hides. A static accessibility label
 * combines the localized title and introduction.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;

public class FindRegioBankPanCardYouWantToLinkPageViewModel : BasePageViewModel
{
    public ICommand NextButtonClickCommand { get; set; } = null!;

    public static string AccessibilityLabel
        => $"{AppResources.FindRegioBankPanCardYouWantToLinkPage_Title} {AppResources.FindRegioBankPanCardYouWantToLinkPage_Introduction}";

    private string? _errorMessage;
    public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);
    public string? ErrorMessage
    {
        get => _errorMessage;
        set
        {
            SetProperty(ref _errorMessage, value);
            // Needed because ShowErrorMessage has no backing field and would otherwise never
            // refresh in bindings.
            OnPropertyChanged(nameof(ShowErrorMessage));
        }
    }

    public FindRegioBankPanCardYouWantToLinkPageViewModel(
    IAnalyticsService analyticsService,
     IPanBindingService panBindingService)
     : base(analyticsService)
    {
        // The async lambda runs fire-and-forget inside the MAUI Command, so the tap handler does
        // not wait for binding to complete.
        NextButtonClickCommand = new Command(async () =>
        {
            await panBindingService.StartPanBindingAsync(() => ErrorMessage = AppResources.TechnicalError).ConfigureAwait(false);
        });
    }
}
