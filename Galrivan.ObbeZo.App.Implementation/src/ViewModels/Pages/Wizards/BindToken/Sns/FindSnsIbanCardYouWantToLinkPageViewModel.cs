/*
 * Holds the next-button command for the SNS step where the user finds the IBAN card to link. It
 * also provides an accessibility label that joins the page title and introduction with a space.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;

[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class FindSnsIbanCardYouWantToLinkPageViewModel : BasePageViewModel
{
    public ICommand NextButtonClickCommand { get; set; }

    public static string AccessibilityLabel => $"{AppResources.FindSnsIbanCardYouWantToLinkPage_Title} {AppResources.FindSnsIbanCardYouWantToLinkPage_Introduction}";

    public FindSnsIbanCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
