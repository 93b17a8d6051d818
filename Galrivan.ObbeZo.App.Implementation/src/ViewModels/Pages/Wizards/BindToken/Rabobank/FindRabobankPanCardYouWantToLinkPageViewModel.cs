/*
 * Backs a page whose next button starts PAN card binding through IPanBindingService. The service
 * receives a callback that puts the technical error text on this page. ErrorMessage notifies the
 * derived ShowErrorMessage whenever it changes, so bindings can toggle the error's visibility.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;

public class FindRabobankPanCardYouWantToLinkPageViewModel : BasePageViewModel
{
    public ICommand NextButtonClickCommand { get; set; } = null!;

    private string? _errorMessage;
    public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);
    public string? ErrorMessage
    {
        get => _errorMessage;
        set
        {
            SetProperty(ref _errorMessage, value);
            // ShowErrorMessage is computed from ErrorMessage, so it needs its own notification on
            // every set.
            OnPropertyChanged(nameof(ShowErrorMessage));
        }
    }

    public FindRabobankPanCardYouWantToLinkPageViewModel(
    IAnalyticsService analyticsService,
     IPanBindingService panBindingService)
     : base(analyticsService)
    {
        // The MAUI Command runs this async lambda without awaiting it, so the button does not wait
        // for binding to finish.
        NextButtonClickCommand = new Command(async () =>
        {
            await panBindingService.StartPanBindingAsync(() => ErrorMessage = AppResources.TechnicalError).ConfigureAwait(false);
        });
    }
}
