/*
 * Loads the details of one trip, identified by a Guid and a trip id, and exposes them as a
 * TripDetailViewModel alongside a layout state. Initialize stores the identifiers, clears the
 * current details and executes RetrieveTripDetailsCommand with false. That same command is handed
 * to FailedAndTryAgainViewModel, so its retry reruns the load with the same parameter. A load
 * started with true also raises TripCorrected with the fresh summary, and any failure is tracked
 * and leaves the page in the Error state.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages
{
    /// <summary>
    /// ViewModel for the TripDetailsPage
    /// </summary>
    public class TripDetailsPageViewModel : BasePageViewModel
    {
        private readonly ITrips _trips;
        private readonly ITimeService _timeService;

        /// <summary>
        /// Set together with _tripId only by Initialize, which must run before the command has
        /// anything to fetch.
        /// </summary>
        private Guid _xbot;
        private string _tripId;
        private TripDetailViewModel _tripDetailViewModel;
        private LayoutState _currentState;

        public event EventHandler<CorrectedTripEventArgs> TripCorrected;

        /// <summary>
        /// The bool parameter is true for a reload after a trip correction, which makes the load
        /// raise TripCorrected.
        /// </summary>
        public Command<bool> RetrieveTripDetailsCommand { get; }
        
        public Command<TripSummaryViewModel> ActionStartCorrection { get; set; }
        
        public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }
        
        public TripDetailViewModel TripDetailViewModel
        {
            get => _tripDetailViewModel;
            private set => SetProperty(ref _tripDetailViewModel, value);
        }

        public LayoutState CurrentState
        {
            get => _currentState;
            set => SetProperty(ref _currentState, value);
        }

        public TripDetailsPageViewModel(ITrips trips, ITimeService timeService,
                                        FailedAndTryAgainViewModel failedAndTryAgainViewModel,
                                        IAnalyticsService analyticsService) : base(analyticsService)
        {
            _trips = trips ?? throw new ArgumentNullException(nameof(trips));
            _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));
            FailedAndTryAgainViewModel = failedAndTryAgainViewModel;

            // Execute starts the async lambda and returns before the load finishes, and all
            // exceptions are caught inside RetrieveTripDetailsAsync.
            RetrieveTripDetailsCommand = new Command<bool>(async isRefreshAfterCorrection => await RetrieveTripDetailsAsync(isRefreshAfterCorrection).ConfigureAwait(false));
            // Tapping retry on the failure view reruns the same load with false, so a retry never
            // raises TripCorrected.
            FailedAndTryAgainViewModel.Command = RetrieveTripDetailsCommand;
            FailedAndTryAgainViewModel.CommandParameter = false;
        }

        public void Initialize(Guid xbot, string tripId)
        {
            _xbot = xbot;
            _tripId = tripId;
            // Clears the previous trip so its data is not shown while the new one loads.
            TripDetailViewModel = null;
            RetrieveTripDetailsCommand.Execute(false);
        }

        private async Task RetrieveTripDetailsAsync(bool isRefreshAfterCorrection)
        {
            try
            {
                // A data-less placeholder marked as a details view is shown during Loading, before
                // the real data arrives.
                TripDetailViewModel = new TripDetailViewModel(_timeService);
                TripDetailViewModel.TripSummaryViewModel.IsTripDetailsView = true;
                CurrentState = LayoutState.Loading;

                var croTripDetail = await _trips.RetrieveTripDetailsAsync(_xbot, _tripId).ConfigureAwait(false);
                // Replaces the placeholder with a view model built from the fetched detail, then
                // leaves the loading layout.
                TripDetailViewModel = new TripDetailViewModel(_timeService, croTripDetail);
                CurrentState = LayoutState.None;

                // A retry or a first load passes false here, so only a refresh after correction
                // notifies listeners.
                if (isRefreshAfterCorrection)
                {
                    TripCorrected?.Invoke(this, new CorrectedTripEventArgs
                    {
                        TripSummaryViewModel = TripDetailViewModel.TripSummaryViewModel
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the fetch or from building the view model, is reported, then
                // the details are cleared and the error layout is shown.
                Crashes.TrackError(ex);
                TripDetailViewModel = null;
                CurrentState = LayoutState.Error;
            }
        }
    }
}
