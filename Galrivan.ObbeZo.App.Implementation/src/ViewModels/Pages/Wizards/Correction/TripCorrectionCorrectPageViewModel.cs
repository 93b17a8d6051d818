/*
 * Holds the trip summary and the selected stop for the step where the user picks the correct stop,
 * and supplies line- or network-specific texts for it. Initialize swaps in the summary prepared by
 * ReInitializeForTripCorrection and clears any earlier selection. SelectedStop is also set by the
 * stop search page through this shared instance, and its setter raises change notification so the
 * page can react. ActionSearchStop and ActionContinue are assigned from outside.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction
{
    public class TripCorrectionCorrectPageViewModel : TripCorrectionBasePageViewModel
    {
        private TripSummaryViewModel _tripSummaryViewModel;
        private LocalizedStop _selectedStop;

        public override string PageTitle => AppResources.Wizard_Correction_TripCorrectionCorrectPage_PageTitle;

        public static string Title => AppResources.Wizard_Correction_TripCorrectionCorrectPage_Title;

        public string SearchStop
        {
            get
            {
                // Each text below uses the line variant only when IsLineTrip is true; false or
                // null selects the network variant. All of them read TripSummaryViewModel without
                // a null check, so Initialize must run before they are bound.
                if (TripSummaryViewModel.IsLineTrip.HasValue && TripSummaryViewModel.IsLineTrip.Value)
                {
                    return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Line_SearchStop;
                }

                return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Network_SearchStop;
            }
        }

        public ICommand ActionSearchStop { get; set; }

        public string Continue
        {
            get
            {
                if (TripSummaryViewModel.IsLineTrip.HasValue && TripSummaryViewModel.IsLineTrip.Value)
                {
                    return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Line_Continue;
                }

                return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Network_Continue;
            }
        }

        public string ChooseStop
        {
            get
            {
                if (TripSummaryViewModel.IsLineTrip.HasValue && TripSummaryViewModel.IsLineTrip.Value)
                {
                    return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Line_ChooseStop;
                }

                return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Network_ChooseStop;
            }
        }

        public ICommand ActionContinue { get; set; }

        public string SearchStopTitle
        {
            get
            {
                if (TripSummaryViewModel.IsLineTrip.HasValue && TripSummaryViewModel.IsLineTrip.Value)
                {
                    return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Line_SearchStopTitle;
                }

                return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Network_SearchStopTitle;
            }
        }

        public string SearchStopBody
        {
            get
            {
                if (TripSummaryViewModel.IsLineTrip.HasValue && TripSummaryViewModel.IsLineTrip.Value)
                {
                    return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Line_SearchStopBody;
                }

                return AppResources.Wizard_Correction_TripCorrectionCorrectPage_Network_SearchStopBody;
            }
        }

        /// <summary>
        /// Null after Initialize until TripCorrectionSelectStopPageViewModel.SelectStop writes a
        /// choice into it.
        /// </summary>
        public LocalizedStop SelectedStop
        {
            get => _selectedStop;
            set => SetProperty(ref _selectedStop, value);
        }

        public TripSummaryViewModel TripSummaryViewModel
        {
            get => _tripSummaryViewModel;
            set => SetProperty(ref _tripSummaryViewModel, value);
        }

        public TripCorrectionCorrectPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }

        public void Initialize(TripSummaryViewModel tripSummaryViewModel)
        {
            // The property holds whatever ReInitializeForTripCorrection returns, and setting it
            // raises change notification.
            TripSummaryViewModel = tripSummaryViewModel.ReInitializeForTripCorrection();
            // Clearing the selection keeps a stop from an earlier run of the wizard from carrying
            // over.
            SelectedStop = null;
        }
    }
}
