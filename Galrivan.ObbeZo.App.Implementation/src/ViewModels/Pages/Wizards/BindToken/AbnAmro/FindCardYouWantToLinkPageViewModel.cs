/*
 * Holds only the command run by the next button, which the navigating code must assign. The
 * analytics service goes straight to the base page view model.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.AbnAmro
{
    /// <summary>
    ///     VieWmodel for 'Which card do you want to add' page.
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
    public class FindCardYouWantToLinkPageViewModel : BasePageViewModel
    {
        public ICommand NextButtonClickCommand { get; set; }

        public FindCardYouWantToLinkPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
