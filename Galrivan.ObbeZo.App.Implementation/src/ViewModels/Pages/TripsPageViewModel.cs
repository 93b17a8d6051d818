using Microsoft.Extensions.Options;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages
{
    /// <summary>
    /// View model representing the trips page.
    /// </summary>
    public class TripsPageViewModel : BasePageViewModel
    {
        private readonly ITrips _trips;
        private readonly ITimeService _timeService;
        private readonly IOptions<TripHistoryOptions> _tripHistoryOptions;
        private readonly IFeatureFlagService _featureService;
        private Guid? _lastSelectedCard;
        private bool _tripsRefreshing;
        private bool _noMoreTripsAvailable;
        private int _currentOffset;
        private int _tripsVersion;
        private LayoutState _currentState;
        private LayoutState _currentBatchState;
        private string _currentCustomBatchState;
        private CroTrip? _highlightedTrip;

        /// <summary>
        /// Initializes a new instance of the TripsPageViewModel class.
        /// </summary>
        public TripsPageViewModel(NoticesViewModel noticesViewModel,
                                  TripDetailsPageViewModel tripDetailsPageViewModel,
                                  PaymentReceiptPageViewModel paymentReceiptPageViewModel,
                                  PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
                                  IOptions<TripHistoryOptions> tripHistoryOptions,
                                  ITransitAccounts transitAccounts,
                                  ITrips trips,
                                  ITimeService timeService,
                                  IAuthenticationService authenticationService,
                                  IAnalyticsService analyticsService,
                                  IFeatureFlagService featureService,
                                  FailedAndTryAgainViewModel failedAndTryAgainViewModel,
                                  FailedAndTryAgainViewModel footerFailedAndTryAgainViewModel,
                                  PaymentCardChipSelectorViewModel paymentCardChipSelectorViewModel)
                                  : base(analyticsService)
        {
            // The accounts service is only used for commands and event subscriptions, not stored
            // in a field.
            _ = transitAccounts;

            NoticesViewModel = noticesViewModel;
            PaymentCardWithMessageViewModel = paymentCardWithMessageViewModel;
            _tripHistoryOptions = tripHistoryOptions;
            _trips = trips;
            _timeService = timeService;
            _featureService = featureService;
            PaymentCardChipSelectorViewModel = paymentCardChipSelectorViewModel;
            FailedAndTryAgainViewModel = failedAndTryAgainViewModel;
            FooterFailedAndTryAgainViewModel = footerFailedAndTryAgainViewModel;

            RefreshPaymentCardsCommand = new Command(async () =>
            {
                await transitAccounts.RetrievePaymentCardsAsync().ConfigureAwait(false);
                // Notices are refreshed after the cards have been retrieved.
                noticesViewModel.RefreshNoticesCommand.Execute(null);
            });

            RetrieveNextTripsBatchCommand = new Command(async () =>
            {
                await RetrieveNextTripsBatchAsync().ConfigureAwait(false);
            });

            PaymentCardChipSelectorViewModel.NewPaymentCardCommand = new Command(() =>
            {
                AddCardCommand?.Execute(null);
            });

            // The main error view retries by reloading payment cards, while the footer error view
            // retries only the next trip batch.
            FailedAndTryAgainViewModel.Command = RefreshPaymentCardsCommand;
            FooterFailedAndTryAgainViewModel.Command = RetrieveNextTripsBatchCommand;

            tripDetailsPageViewModel.TripCorrected += TripCorrection_TripCorrected;
            paymentReceiptPageViewModel.TripCorrected += TripCorrection_TripCorrected;

            NoticesViewModel.PropertyChanged += NoticesViewModel_PropertyChanged;
            transitAccounts.SelectedPaymentCardChanged += PaymentCards_SelectedPaymentCardChanged;
            transitAccounts.RetrievingPaymentCardsFailed += PaymentCards_RetrievingPaymentCardsFailed;
            transitAccounts.RetrievingPaymentCards += TransitAccountsOnRetrievingPaymentCards;
            authenticationService.UserSignedOut += AuthenticationService_UserLoggedOut;
            _featureService.OnInitializationCompleted += FeatureServiceOnSyncCompleted;

            CurrentState = LayoutState.Empty;
            CurrentBatchState = LayoutState.None;
        }

        /// <summary>
        /// Method that sets the trips layout state.
        /// </summary>
        /// <param name="state"></param>
        private void SetTripsLayoutState(LayoutState state)
        {
            if (state == LayoutState.Loading)
            {
                CurrentState = LayoutState.Loading;
                CurrentBatchState = LayoutState.None;
                // Loading starts from an empty list so the skeleton is not shown next to stale
                // trips.
                Trips = new ObservableCollection<TripSummaryViewGroup>();
                OnPropertyChanged(nameof(Trips));
            }
            else if (state == LayoutState.Error)
            {
                CurrentState = LayoutState.Error;
                CurrentBatchState = LayoutState.None;
                // Stops the pull-to-refresh indicator, which would otherwise keep spinning after
                // the failure.
                TripsRefreshing = false;

                //Show cached trips even when request fails (Between two retrieve calls (empty field to other empty field))
                if (_actualTrips.Count > 0)
                {
                    Trips = new ObservableCollection<TripSummaryViewGroup>(_actualTrips);
                    OnPropertyChanged(nameof(Trips));
                }
            }
        }

        /// <summary>
        /// Method that handles the retrieving payment cards event.
        /// </summary>
        private void TransitAccountsOnRetrievingPaymentCards(object sender, EventArgs e)
        {
            SetTripsLayoutState(LayoutState.Loading);
            PaymentCardWithMessageViewModel.SetState(LayoutState.Loading, PaymentCardCustomState.None);
        }

        /// <summary>
        /// Method that handles the retrieving payment card failed event.
        /// </summary>
        private void PaymentCards_RetrievingPaymentCardsFailed(object sender, EventArgs e)
        {
            SetTripsLayoutState(LayoutState.Error);
            PaymentCardWithMessageViewModel.SetState(LayoutState.None, PaymentCardCustomState.None);
            FailedAndTryAgainViewModel.UpdateErrorMessage();
        }

        /// <summary>
        /// Method that handles the selected payment card changed event.
        /// </summary>
        private void PaymentCards_SelectedPaymentCardChanged(object sender, EventArgs e)
        {
            if (PaymentCardWithMessageViewModel.SelectedPaymentCard != null)
            {
                // Trips of another card are dropped before the refresh, so the error state cannot
                // fall back to the previous card's cached trips.
                if (PaymentCardWithMessageViewModel.SelectedPaymentCard?.Xtat != _lastSelectedCard)
                {
                    _actualTrips = [];
                }
                _ = RefreshTripsAsync().ConfigureAwait(false);
            }
            else
            {
                ClearTrips();
            }

            OnPropertyChanged(nameof(NoPaymentCardsLinked));
            OnPropertyChanged(nameof(Balance));
            OnPropertyChanged(nameof(ShowBalance));
            OnPropertyChanged(nameof(TraveledToday));
            OnPropertyChanged(nameof(BalanceAccessibilityLabel));
            OnPropertyChanged(nameof(TraveledTodayAccessibilityLabel));

            // Stored after the comparison above, so the next change is compared with this card.
            _lastSelectedCard = PaymentCardWithMessageViewModel.SelectedPaymentCard?.Xtat;
        }

        /// <summary>
        /// Method that handles the Feature Flag Sync Completed
        /// </summary>
        private void FeatureServiceOnSyncCompleted(object sender, EventArgs e)
        {
            // The empty-state text depends on a feature flag, so it is re-evaluated once flags
            // have loaded.
            OnPropertyChanged(nameof(PaymentCardEmptyStateSubText));
        }

        /// <summary>
        /// Method that handles the NoticesViewModel PropertyChanged event.
        /// </summary>
        private void NoticesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the disruption properties are forwarded, under the same names this view model
            // exposes.
            if (e.PropertyName == nameof(ShowDisruptionMessage) || e.PropertyName == nameof(DisruptionMessage))
            {
                OnPropertyChanged(e.PropertyName);
            }
        }

        /// <summary>
        /// Method when authentication has been signed out
        /// </summary>
        private void AuthenticationService_UserLoggedOut(object sender, EventArgs e)
        {
            ClearTrips();
        }

        private void TripCorrection_TripCorrected(object sender, CorrectedTripEventArgs e)
        {
            if (e.TripSummaryViewModel is null)
            {
                return;
            }

            // Only the first trip with a matching Id is reinitialized; its view update is deferred
            // until ProcessCorrectedTrips runs.
            foreach (var group in Trips)
            {
                var tripSummaryViewModel = group.FirstOrDefault(t => t.Id == e.TripSummaryViewModel.Id);

                if (tripSummaryViewModel is not null)
                {
                    _ = tripSummaryViewModel.ReInitializeForOverview(e.TripSummaryViewModel);
                    // Collected here and applied in ProcessCorrectedTrips, so corrected trips
                    // update in one pass when the page asks for it.
                    _updatedTrips.Add(tripSummaryViewModel);
                    return;
                }
            }
        }

        /// <summary>
        /// Gets and sets the current state.
        /// </summary>
        public LayoutState CurrentState
        {
            get
            {
                return _currentState;
            }
            set
            {
                SetProperty(ref _currentState, value);
            }
        }

        /// <summary>
        /// Gets and sets the current batch state.
        /// </summary>
        public LayoutState CurrentBatchState
        {
            get
            {
                return _currentBatchState;
            }
            set
            {
                SetProperty(ref _currentBatchState, value);

                if (value != LayoutState.Custom)
                {
                    // Leaving the custom state always clears its name, so a stale
                    // "NoMoreDataAvailable" cannot remain once the batch state changes.
                    CurrentCustomBatchState = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets and sets the current custom batch state.
        /// </summary>
        public string CurrentCustomBatchState
        {
            get
            {
                return _currentCustomBatchState;
            }
            set
            {
                SetProperty(ref _currentCustomBatchState, value);
            }
        }

        /// <summary>
        /// Gets and sets a value indicating whether the page is currently refreshing the card in view.
        /// </summary>
        public bool TripsRefreshing
        {
            get
            {
                return _tripsRefreshing;
            }
            set
            {
                SetProperty(ref _tripsRefreshing, value);
                // The chip selector shows loading for as long as trips are refreshing.
                PaymentCardChipSelectorViewModel.IsLoading = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the page is retrieving data.
        /// </summary>
        private bool TripsLoading => CurrentState == LayoutState.Loading || CurrentBatchState == LayoutState.Loading;

        /// <summary>
        /// Gets a value indicating whether navigating to details is allowed
        /// </summary>
        public bool CanNavigateToDetails => CurrentState != LayoutState.Loading;

        /// <summary>
        /// Gets and sets a value indicating whether there are any more trips available.
        /// </summary>
        public bool NoMoreTripsAvailable
        {
            get
            {
                return _noMoreTripsAvailable;
            }
            private set
            {
                SetProperty(ref _noMoreTripsAvailable, value);
            }
        }

        /// <summary>
        /// Gets and sets the current offset.
        /// </summary>
        public int CurrentOffset
        {
            get
            {
                return _currentOffset;
            }
            private set
            {
                SetProperty(ref _currentOffset, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are no payment cards linked.
        /// </summary>
        public bool NoPaymentCardsLinked
        {
            get
            {
                return PaymentCardWithMessageViewModel.State == LayoutState.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are no trips.
        /// </summary>
        private bool TripsEmptyOrUninitialized
        {
            get
            {
                return CurrentState switch
                {
                    LayoutState.None or LayoutState.Empty => true,
                    _ => false,
                };
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are no trips.
        /// </summary>
        public bool ShowEmptyTrips => TripsEmptyOrUninitialized && !TripsRefreshing && !HasTrips && !TripsLoading;

        /// <summary>
        /// Gets a value indicating whether there are trips.
        /// </summary>
        public bool HasTrips => _actualTrips.Count > 0;

        private readonly IList<TripSummaryViewModel> _updatedTrips = [];

        /// <summary>
        /// Gets and sets the collection of trips.
        /// </summary>
        public ObservableCollection<TripSummaryViewGroup> Trips { get; private set; } = [];

        /// <summary>
        /// Processes the corrected trips.
        /// </summary>
        public void ProcessCorrectedTrips()
        {
            foreach (var model in _updatedTrips)
            {
                model.UpdateView();
            }

            // Cleared afterwards so each correction is applied only once.
            _updatedTrips.Clear();
        }

        private List<TripSummaryViewGroup> _actualTrips = [];

        /// <summary>
        /// Refreshes the displayed trips.
        /// </summary>
        public async Task RefreshTripsAsync()
        {
            try
            {
                _tripsVersion++;
                // While the payment card view is in error, the trip list is left untouched.
                if (PaymentCardWithMessageViewModel.State == LayoutState.Error)
                {
                    return;
                }

                SetTripsLayoutState(LayoutState.Loading);

                var trips = await RetrieveTripsAsync(0).ConfigureAwait(false);
                if (trips == null)
                {
                    return;
                }
                // The cache is replaced only after the fetch succeeds, so a failed refresh keeps
                // the previous trips for the error state.
                _actualTrips = [];
                if (trips.Count > 0)
                {
                    // An empty, nameless group marked as list header goes first, so the header row
                    // is part of the grouped list; it is added only when there are trips.
                    _actualTrips.Add(new TripSummaryViewGroup(string.Empty, []) { IsListHeader = true });
                    _actualTrips.AddRange(trips);
                }
                Trips = new ObservableCollection<TripSummaryViewGroup>(_actualTrips);

                CurrentState = LayoutState.None;

                OnPropertyChanged(nameof(Trips));
                OnPropertyChanged(nameof(HasTrips));
            }
            catch (Exception exception)
            {
                // A failure with no selected card means the card went away, so the page goes back
                // to its empty state rather than showing an error.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);

                if (PaymentCardWithMessageViewModel.SelectedPaymentCard is null)
                {
                    ClearTrips();
                }
                else
                {
                    SetTripsLayoutState(LayoutState.Error);
                }
            }
            finally
            {
                TripsRefreshing = false;
                OnPropertyChanged(nameof(ShowEmptyTrips));
            }
        }

        /// <summary>
        /// Retrieves the next batch of trips and adds them to the current trips.
        /// </summary>
        public async Task RetrieveNextTripsBatchAsync()
        {
            //This is a guard clause, needed as the command from the indicatorview can be triggered even when the IsVisible property is false
            if (TripsRefreshing || TripsLoading || NoMoreTripsAvailable || CurrentState == LayoutState.Error || PaymentCardWithMessageViewModel.State == LayoutState.Error)
            {
                return;
            }

            CurrentBatchState = LayoutState.Loading;

            try
            {
                var retrievedTripsBatch = await RetrieveTripsAsync(CurrentOffset).ConfigureAwait(false);
                if (retrievedTripsBatch == null)
                {
                    return;
                }

                // On iOS the list is rebuilt and reassigned rather than mutated in place; on other
                // platforms new groups and trips are added to the bound collection directly.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    var trips = Trips.ToList();
                    ProcessTripsBatch(retrievedTripsBatch, trips);
                    // Keeping _actualTrips equal to the displayed list lets a later error state
                    // restore the same trips.
                    _actualTrips = trips;
                    Trips = new ObservableCollection<TripSummaryViewGroup>(_actualTrips);
                }
                else
                {
                    ProcessTripsBatch(retrievedTripsBatch, Trips);
                }

                OnPropertyChanged(nameof(Trips));
            }
            catch (Exception exception)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                
                // Same rule as the refresh: without a selected card the page is cleared, otherwise
                // only the footer shows the batch error and the loaded trips stay.
                if (PaymentCardWithMessageViewModel.SelectedPaymentCard is null)
                {
                    ClearTrips();
                }
                else
                {
                    CurrentBatchState = LayoutState.Error;
                }
            }
            finally
            {
                TripsRefreshing = false;
            }
        }

        private async Task<List<TripSummaryViewGroup>> RetrieveTripsAsync(int offset)
        {
            // Without a selected card an empty, finished page is used, so paging stops and no
            // request is made.
            var version = _tripsVersion;
            var models = PaymentCardWithMessageViewModel.SelectedPaymentCard != null ? await _trips.RetrieveTripHistoryAsync(PaymentCardWithMessageViewModel.SelectedPaymentCard.Xtat, offset).ConfigureAwait(false) :
                                                                                       new GenericPaginatedListOfCroTrip { EndOfListReached = true, Offset = 0, Items = [] };

            // A response for a list that was since refreshed or cleared is dropped.
            if (version != _tripsVersion)
            {
                return null;
            }

            // The offset for the next batch comes from the response, not from counting items, so
            // the server decides where paging continues.
            CurrentOffset = models.Offset;
            NoMoreTripsAvailable = models.EndOfListReached;

            // A "no more data" footer appears only when the end of the list is reached and this is
            // not an empty first page; an empty first page leaves the footer blank so the
            // empty-trips state can show instead.
            if (!(offset == 0 && !models.Items.Any()) && NoMoreTripsAvailable)
            {
                CurrentBatchState = LayoutState.Custom;
                CurrentCustomBatchState = "NoMoreDataAvailable";
            }
            else
            {
                CurrentBatchState = LayoutState.None;
            }

            // Highlighting is decided only on the first page, so loading later batches never
            // changes the highlighted trip.
            if (offset == 0)
            {
                HighlightLatestTripIfNeeded(models.Items);
            }

            return [.. models.Items.ToNamedGroupList(GetDateTimeLabel, Map).Select(TripSummaryViewGroup.Convert)];
        }

        /// <summary>
        /// Check whether a trip should be highlighted and highlight it if so.
        /// Note that this method is only supposed to be called on fresh data by default, not when fetching extra batches.
        /// </summary>
        /// <param name="trips"></param>
        private void HighlightLatestTripIfNeeded(ICollection<CroTrip> trips)
        {
            // Only the first trip that is not an IC direct supplement is considered, so a
            // supplement record never becomes the highlighted trip.
            var latestTrip = trips.FirstOrDefault(t => t.IcDirectSupplement == false);

            // Expired cards never show a highlighted trip, even when the latest trip is in
            // progress.
            if (latestTrip is null || PaymentCardWithMessageViewModel.SelectedPaymentCard.Status == MediumStatus.Expired)
            {
                _highlightedTrip = null;
            }
            else if (latestTrip.Trip.Status == TripStatus.InProgress)
            {
                // An in-progress trip is taken out of the list so it is shown only through the
                // highlighted-trip card, not twice; a recently finished trip stays in the list as
                // well.
                trips.Remove(latestTrip);
                _highlightedTrip = latestTrip;
            }
            else if (latestTrip.Trip.CheckOutTimestamp?.AddHours(_tripHistoryOptions.Value.HoursToHighlight) >= _timeService.Now
                     && latestTrip.Trip.Status is TripStatus.Completed or TripStatus.Corrected)
            {
                _highlightedTrip = latestTrip;
            }
            else
            {
                _highlightedTrip = null;
            }

            SetHighlightedTripState();
        }

        private void SetHighlightedTripState()
        {
            PaymentCardWithMessageViewModel.SetHasHighlightedTrip(_highlightedTrip);
        }

        private static void ProcessTripsBatch(List<TripSummaryViewGroup> retrievedTripsBatch, ICollection<TripSummaryViewGroup> trips)
        {
            foreach (var newGroup in retrievedTripsBatch)
            {
                // Groups are matched by their date label, so a batch that continues a day already
                // shown is merged into that group instead of creating a second header.
                var existingGroup = trips.SingleOrDefault(group => group.Name == newGroup.Name);

                if (existingGroup is null)
                {
                    trips.Add(newGroup);
                }
                else
                {
                    // Trips already present by Id are skipped, so overlapping batches do not
                    // produce duplicates.
                    foreach (var newTrip in newGroup.Where(newTrip => !existingGroup.Exists(trip => trip.Id == newTrip.Id)))
                    {
                        existingGroup.Add(newTrip);
                    }
                }
            }
        }

        private void ClearTrips()
        {
            _tripsVersion++;
            _highlightedTrip = null;
            // The highlighted-trip state is not pushed to the payment card view while that view is
            // in error.
            if(PaymentCardWithMessageViewModel.State != LayoutState.Error)
                SetHighlightedTripState();

            _actualTrips = [];
            Trips = [];
            OnPropertyChanged(nameof(Trips));
            CurrentState = LayoutState.Empty;
            CurrentBatchState = LayoutState.None;
        }

        private string GetDateTimeLabel(CroTrip trip)
        {
            // Trips are grouped by check-in date; a trip without a check-in label falls back to
            // its check-out date.
            var result = _timeService.GetDateTimeLabel(trip.Trip.CheckInTimestamp, Content.AppResources.DateFormat, true);

            // Both labels can be empty, in which case the trip is grouped under an empty name.
            if (string.IsNullOrEmpty(result))
            {
                result = _timeService.GetDateTimeLabel(trip.Trip.CheckOutTimestamp, Content.AppResources.DateFormat, true);
            }

            return result;
        }

        private TripSummaryViewModel Map(CroTrip trip)
        {
            return new TripSummaryViewModel(_timeService).InitializeForOverview(trip);
        }

        private NoticesViewModel NoticesViewModel { get; set; }

        /// <summary>
        /// Gets and sets the view model for the payment card and it's message.
        /// </summary>
        public PaymentCardWithMessageViewModel PaymentCardWithMessageViewModel { get; }

        /// <summary>
        /// Gets and sets the view model for the payment card chip-selector.
        /// </summary>
        public PaymentCardChipSelectorViewModel PaymentCardChipSelectorViewModel { get; }

        /// <summary>
        /// Gets and sets the value whether the disruption message should be shown.
        /// </summary>
        public bool ShowDisruptionMessage => NoticesViewModel.ShowDisruptionMessage;

        /// <summary>
        /// Gets and sets the disruption message.
        /// </summary>
        public string DisruptionMessage => NoticesViewModel.DisruptionMessage;

        private TripSummaryViewModel _loadingViewModel;

        /// <summary>
        /// Gets and sets the TripSummaryViewModel for the loading skeleton
        /// </summary>
        public TripSummaryViewModel LoadingViewModel => _loadingViewModel ??= new TripSummaryViewModel(_timeService).InitializeForSkeletonLoadingOverview();

        /// <summary>
        /// Gets and sets the view model for the failed and try again View.
        /// </summary>
        public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }
        public FailedAndTryAgainViewModel FooterFailedAndTryAgainViewModel { get; }


        /// <summary>
        /// Gets and sets the refresh payment cards command.
        /// </summary>
        public ICommand RefreshPaymentCardsCommand { get; }

        /// <summary>
        /// Gets and sets the retrieve next trips batch command.
        /// </summary>
        public ICommand RetrieveNextTripsBatchCommand { get; }

        /// <summary>
        /// Gets and sets the export command
        /// </summary>
        public ICommand TripExportCommand { get; set; }

        /// <summary>
        /// Gets and sets the add card command
        /// </summary>
        public ICommand AddCardCommand { get; set; }

        /// <summary>
        /// Gets a value indicating whether to show the payment card balance
        /// </summary>
        public bool ShowBalance =>
            PaymentCardWithMessageViewModel.SelectedPaymentCard is not null &&
            PaymentCardWithMessageViewModel.SelectedPaymentCard.MediumType.IsEmvClt();

        /// <summary>
        /// Reads the selected card without a null check; the view is expected to bind it only while
        /// ShowBalance is true.
        /// </summary>
        public string Balance => PaymentCardWithMessageViewModel.SelectedPaymentCard.BalanceToPresentableCurrency(CentFormat.IncludeCentsOnNonZeroFractional);

        public string TraveledToday => PaymentCardWithMessageViewModel.SelectedPaymentCard.TraveledTodayToPresentableCurrency(CentFormat.IncludeCentsOnNonZeroFractional);

        public string BalanceAccessibilityLabel => string.Format(CultureInfo.CurrentUICulture, AppResources.BalanceAccessibilityLabel,
            PaymentCardWithMessageViewModel.SelectedPaymentCard?.Balance == 0 ? $"€ 0" : Balance);

        public string TraveledTodayAccessibilityLabel => string.Format(CultureInfo.CurrentUICulture, AppResources.TraveledTodayAccessibilityLabel,
            PaymentCardWithMessageViewModel.SelectedPaymentCard?.TraveledToday == 0 ? $"€ 0" : TraveledToday);

        public string PaymentCardEmptyStateSubText => _featureService.GoogleOrAppleOvPasPilotEnabled() ?
            AppResources.AddPaymentCardExtraInfoOvPasTripsPage :
            AppResources.TripsPageNoCardSubText;
    }
}
