/*
 * Exposes a settable yes command and a settable no command, neither assigned in this class, so
 * answer handling is supplied by whoever sets them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common
{
	[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
	public class HaveYouTraveledWithPaymentCardPageViewModel : BasePageViewModel
    {
        public ICommand NoButtonClickCommand { get; set; }

        public ICommand YesButtonClickCommand { get; set; }

        public HaveYouTraveledWithPaymentCardPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
