/*
 * Page view model that supplies only a fixed page title from AppResources and a finish command
 * assigned by the wizard; it keeps no state beyond what the base receives.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction
{
    public class TripCorrectionHowRefundHelpPageViewModel : TripCorrectionBasePageViewModel
    {
        public override string PageTitle => AppResources.Wizard_Correction_TripCorrectionHowRefundHelpPage_PageTitle;

        public ICommand FinishButtonCommand { get; set; }

        public TripCorrectionHowRefundHelpPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
