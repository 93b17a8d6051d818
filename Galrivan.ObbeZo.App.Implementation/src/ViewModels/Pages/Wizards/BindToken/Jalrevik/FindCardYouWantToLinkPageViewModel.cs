/*
 * Backs the Jalrevik step where the user finds the card to link. The next button hands control to
 * the PAN binding service and passes it a callback. When the service invokes that callback, this
 * page shows the generic technical error.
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

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Jalrevik;

/// <summary>
/// First step of the Jalrevik card-number binding; the next button starts binding and shows a
/// generic error on failure.
/// </summary>
public class FindCardYouWantToLinkPageViewModel : BasePageViewModel
{
    private string _errorMessage;

    public ICommand NextButtonClickCommand { get; set; }

    /// <summary>
    /// Has no field of its own and is derived from ErrorMessage, so the ErrorMessage setter raises
    /// its change notification to keep bindings current.
    /// </summary>
    public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            SetProperty(ref _errorMessage, value);
            OnPropertyChanged(nameof(ShowErrorMessage));
        }
    }

    public FindCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService, IPanBindingService panBindingService) : base(analyticsService)
    {
        NextButtonClickCommand = CreateNextButtonClickCommand(panBindingService);
    }

    private Command CreateNextButtonClickCommand(IPanBindingService panBindingService)
    {
        return new Command(async () =>
        {
            // Only the callback sets ErrorMessage in this class. A null or empty message keeps the
            // error hidden through ShowErrorMessage.
            await panBindingService.StartPanBindingAsync(() => ErrorMessage = AppResources.TechnicalError).ConfigureAwait(false);
        });
    }
}
