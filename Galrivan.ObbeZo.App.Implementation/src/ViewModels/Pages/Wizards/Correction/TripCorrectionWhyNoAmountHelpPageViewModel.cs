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
    public class TripCorrectionWhyNoAmountHelpPageViewModel : TripCorrectionBasePageViewModel
    {
        public override string PageTitle => AppResources.Wizard_Correction_TripCorrectionWhyNoAmountHelpPage_PageTitle;

        public ICommand FinishButtonCommand { get; set; }

        public TripCorrectionWhyNoAmountHelpPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
