/*
 * Backs the SNS step where the user finds the card to link by card number. The next button starts
 * PAN binding through the binding service and passes a callback that shows the generic technical
 * error on this page when invoked. AccessibilityLabel reads the page title and introduction as one
 * text.
 */
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels;
using Galrivan.ObbeZo.App.Implementation.Helpers;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;

public class FindSnsPanCardYouWantToLinkPageViewModel : BasePageViewModel
{
    private string _errorMessage;

    public ICommand NextButtonClickCommand { get; set; }

    public static string AccessibilityLabel => $"{AppResources.FindSnsPanCardYouWantToLinkPage_Title} {AppResources.FindSnsPanCardYouWantToLinkPage_Introduction}";

    public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            SetProperty(ref _errorMessage, value);
            // ShowErrorMessage depends on ErrorMessage, so its change is raised here as well.
            OnPropertyChanged(nameof(ShowErrorMessage));
        }
    }

    public FindSnsPanCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService, IPanBindingService panBindingService) : base(analyticsService)
    {
        NextButtonClickCommand = new Command(async () =>
        {
            await panBindingService.StartPanBindingAsync(() => ErrorMessage = AppResources.TechnicalError).ConfigureAwait(false);
        });
    }
}
