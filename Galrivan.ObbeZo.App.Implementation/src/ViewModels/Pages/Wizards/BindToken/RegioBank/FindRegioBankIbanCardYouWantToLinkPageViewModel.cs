/*
 * Backs a guidance page that exposes one navigation command, assigned from outside. It also
 * exposes a static accessibility label that joins the localized page title and introduction with a
 * single space, so screen readers can announce both.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class FindRegioBankIbanCardYouWantToLinkPageViewModel : BasePageViewModel
{
    public ICommand NextButtonClickCommand { get; set; } = null!;

    public static string AccessibilityLabel
        => $"{AppResources.FindRegioBankIbanCardYouWantToLinkPage_Title} {AppResources.FindRegioBankIbanCardYouWantToLinkPage_Introduction}";

    public FindRegioBankIbanCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
