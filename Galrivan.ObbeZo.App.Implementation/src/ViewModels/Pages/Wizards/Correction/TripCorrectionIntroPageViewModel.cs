/*
 * Supplies the texts for the opening step of the trip correction wizard; most are fixed resources
 * and two depend on whether the trip is a line trip. It also exposes two commands set by the host,
 * one for the refund help page and one to continue.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction
{
    public class TripCorrectionIntroPageViewModel : TripCorrectionBasePageViewModel
    {
        private TripSummaryViewModel _tripSummaryViewModel;

        public override string PageTitle => AppResources.Wizard_Correction_TripCorrectionIntroPage_PageTitle;

        public static string Title => AppResources.Wizard_Correction_TripCorrectionIntroPage_Title;

        public static string Introduction => AppResources.Wizard_Correction_TripCorrectionIntroPage_Introduction;

        public static string StepOneTitle => AppResources.Wizard_Correction_TripCorrectionIntroPage_StepOne_Title;

        public string StepOneDescription
        {
            get
            {
                // Line variant only when IsLineTrip is true; false or null gives the network
                // variant. Throws if Initialize has not supplied a summary.
                if (TripSummaryViewModel.IsLineTrip.HasValue && TripSummaryViewModel.IsLineTrip.Value)
                {
                    return AppResources.Wizard_Correction_TripCorrectionIntroPage_StepOne_Line_Description;
                }

                return AppResources.Wizard_Correction_TripCorrectionIntroPage_StepOne_Network_Description;
            }
        }

        public string StepTwoTitle
        {
            get
            {
                // Same line or network rule as StepOneDescription.
                if (TripSummaryViewModel.IsLineTrip.HasValue && TripSummaryViewModel.IsLineTrip.Value)
                {
                    return AppResources.Wizard_Correction_TripCorrectionIntroPage_StepTwo_Line_Title;
                }

                return AppResources.Wizard_Correction_TripCorrectionIntroPage_StepTwo_Network_Title;
            }
        }

        public static string StepTwoDescription => AppResources.Wizard_Correction_TripCorrectionIntroPage_StepTwo_Description;

        public ICommand ActionHowRefundHelp { get; set; }

        public static string Continue => AppResources.Wizard_Correction_TripCorrectionIntroPage_Continue;

        public ICommand ActionContinue { get; set; }

        public TripSummaryViewModel TripSummaryViewModel
        {
            get => _tripSummaryViewModel;
            set => SetProperty(ref _tripSummaryViewModel, value);
        }

        public TripCorrectionIntroPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }

        public void Initialize(TripSummaryViewModel tripSummaryViewModel)
        {
            // Writes the backing field directly, so unlike the setter no property-changed event is
            // raised; the texts read the summary only when they are next evaluated.
            _tripSummaryViewModel = tripSummaryViewModel;
        }
    }
}
