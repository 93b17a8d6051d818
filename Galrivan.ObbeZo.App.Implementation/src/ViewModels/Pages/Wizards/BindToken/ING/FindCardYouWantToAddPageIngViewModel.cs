/*
 * Holds only NextButtonClickCommand, a settable command not assigned here, so the next-step
 * behavior comes from whoever sets it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.ING
{
	[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
	public class FindCardYouWantToAddPageIngViewModel : BasePageViewModel
    {
        public ICommand NextButtonClickCommand { get; set; }

        public FindCardYouWantToAddPageIngViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
