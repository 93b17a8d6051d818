/*
 * Yes/no page with no behavior of its own: both button commands are settable and left unassigned
 * here, and the constructor only forwards analytics to the base class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common
{
	[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
	public class HaveYouTraveledWithDigitalPaymentCardPageViewModel : BasePageViewModel
	{
		public ICommand NoButtonClickCommand { get; set; }

        public ICommand YesButtonClickCommand { get; set; }

		public HaveYouTraveledWithDigitalPaymentCardPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
