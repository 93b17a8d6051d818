/*
 * Gives the "find the card you want to link" page a Next command that asks the PAN binding service
 * to start binding. If the service invokes the supplied failure callback, the command shows the
 * technical error text. The error message drives the computed visibility flag.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Bunq;

public class FindCardYouWantToLinkPageViewModel : BasePageViewModel
{
    private string? _errorMessage;

    public ICommand? NextButtonClickCommand { get; set; }

    public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

    public string? ErrorMessage
    {
        get => _errorMessage;
        set
        {
            SetProperty(ref _errorMessage, value);
            // ShowErrorMessage has no backing field, so bindings only learn it changed through
            // this explicit notification after each ErrorMessage change.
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
            // The lambda is the failure callback. Setting ErrorMessage here fills in the text and
            // flips ShowErrorMessage to true in one step.
            await panBindingService.StartPanBindingAsync(() =>
            {
                ErrorMessage = AppResources.TechnicalError;
            }).ConfigureAwait(false);
        });
    }
}
