/*
 * Holds only the command run by the next button, which whoever opens this page must assign. The
 * analytics service goes straight to the base page view model, and nothing else is stored.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn
{
    /// <summary>
    ///     VieWmodel for 'Which card do you want to add' page.
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
    public class FindAsnIbanCardYouWantToLinkPageViewModel : BasePageViewModel
    {
        public ICommand NextButtonClickCommand { get; set; }

        public FindAsnIbanCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
