/*
 * Offers two settable commands, one per card-type choice, and assigns neither of them; the
 * constructor only forwards analytics to the base class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.ING
{
	[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
	public class SelectPaymentCardTypeIngPageViewModel : BasePageViewModel
    {
        public ICommand OpenHaveYouTraveledWithPaymentCardPage { get; set; }
        public ICommand OpenHaveYouTraveledWithDigitalPaymentCardPage { get; set; }

        public SelectPaymentCardTypeIngPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
