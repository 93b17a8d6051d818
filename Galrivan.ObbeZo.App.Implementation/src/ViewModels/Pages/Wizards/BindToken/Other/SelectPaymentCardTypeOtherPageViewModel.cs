/*
 * Two settable commands for the card-type choices, neither assigned here, so navigation comes from
 * whoever sets them; the constructor only forwards analytics to the base class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Other
{
	[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
	public class SelectPaymentCardTypeOtherPageViewModel : BasePageViewModel
    {
		public ICommand OpenFindDigitsOnCardYouWantToLinkPage { get; set; }
		public ICommand OpenHaveYouTraveledWithDigitalPaymentCardPage { get; set; }

		public SelectPaymentCardTypeOtherPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
