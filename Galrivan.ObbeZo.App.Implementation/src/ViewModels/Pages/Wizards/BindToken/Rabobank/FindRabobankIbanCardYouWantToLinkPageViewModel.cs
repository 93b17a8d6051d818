/*
 * Backs a page that only displays guidance and exposes a single navigation command. That command
 * is assigned by whoever builds the page, not by this class.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class FindRabobankIbanCardYouWantToLinkPageViewModel : BasePageViewModel
{
    public ICommand NextButtonClickCommand { get; set; } = null!;

    public FindRabobankIbanCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService) : base(
        analyticsService)
    {
    }
}
