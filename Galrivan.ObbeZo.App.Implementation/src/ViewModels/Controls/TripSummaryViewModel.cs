/*
 * Turns one trip record into display state for a trip row in an overview list or for the header of
 * a trip details view. A new instance starts as a loading skeleton, and then one of the Initialize
 * or ReInitialize methods fills it from a CroTrip or CroTripDetails. The status flags, the
 * accessibility label and the navigation flags all read the stored _trip. Most properties are
 * plain auto-properties that raise no change notification, so callers must call UpdateView after
 * any initialization to refresh bindings. Clone makes a shallow copy, which shares the trip, the
 * tap command and the callbacks with the original.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls
{
    /// <summary>
    /// Each public initializer returns this, so creation and initialization can be chained in one
    /// expression.
    /// </summary>
    public class TripSummaryViewModel: BaseViewModel, IGroupItemViewModel
    {
        /// <summary>
        /// The placeholder fare goes through Money.FromCents like a real fare, so the skeleton's
        /// price is formatted the same way as a real one.
        /// </summary>
        private const long LoadingFare = 9999;
        /// <summary>
        /// This placeholder appears only in the details skeleton; the overview skeleton uses an
        /// empty organisation name instead.
        /// </summary>
        private const string LoadingPtoOrganisationName = "XXXXXX";
        private readonly ITimeService _timeService;
        /// <summary>
        /// This is null until an overview or details initializer runs. While it is null, every
        /// status flag built on it is false, IsSupplement is false, and the accessibility label
        /// shows the loading text.
        /// </summary>
        private CroTrip? _trip;
        private string _accessibilityLabel;
        private bool _isSelected;
        
        public long Id { get; set; }
        public bool IsBusy { get; private set; }
        public TransportType? Transport { get; private set; }
        public string TransportDescription { get; private set; }
        public string PtoOrganisationName { get; private set; }
        public string CheckInTimestamp { get; private set; }
        public string CheckInLocation { get; private set; }
        public string CheckOutTimestamp { get; private set; }
        public string CheckOutLocation { get; private set; }
        public decimal Fare { get; private set; }
        public decimal? PreviousFare { get; private set; }
        public string AccessibilityLabel
        {
            get => _accessibilityLabel;
            private set => SetProperty(ref _accessibilityLabel, value);
        }
        public bool CanNavigateToDetails { get; private set; }
        public bool IsFirst { get; set; }
        public string GroupHeaderText { get; set; }
        public bool IsTripDetailsView { get; set; }
        /// <summary>
        /// This is true only while loading outside the details view. InitializeForDetails notifies
        /// it explicitly because Initialize switches IsBusy to false.
        /// </summary>
        public bool ShowNavigationSkeleton => IsBusy && !IsTripDetailsView;
        /// <summary>
        /// This is also true when waiting for late taps, even if InfoMessage itself is null or
        /// empty.
        /// </summary>
        public bool ShouldShowInfoMessage => !string.IsNullOrEmpty(InfoMessage) || IsWaitingForLateTaps;
        public string InfoMessage { get; private set; }
        public bool ShouldShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);
        public string ErrorMessage { get; private set; }
        public bool IsWaitingForLateTaps { get; private set; }
        /// <summary>
        /// These four flags compare the current trip's own status. Null propagation turns a missing
        /// trip into a false result rather than an exception.
        /// </summary>
        public bool IsCheckInExpected => _trip?.Trip.Status == TripStatus.CheckInExpected;
        public bool IsCheckOutExpected => _trip?.Trip.Status == TripStatus.CheckOutExpected;
        public bool IsCheckInMissing => _trip?.Trip.Status == TripStatus.CheckInMissing;
        public bool IsCheckOutMissing => _trip?.Trip.Status == TripStatus.CheckOutMissing;
        /// <summary>
        /// The corrected flags look at the status of the trip this one was corrected from. A trip
        /// whose CorrectedFrom had CheckInMissing counts as check-in corrected whatever its own
        /// status is.
        /// </summary>
        public bool IsCheckInCorrected => _trip?.CorrectedFrom?.Status == TripStatus.CheckInMissing;
        public bool IsCheckOutCorrected => _trip?.CorrectedFrom?.Status == TripStatus.CheckOutMissing;
        /// <summary>
        /// The special flags combine the expected, missing and corrected states. The location icons
        /// use them, and only on rows that can navigate to details.
        /// </summary>
        public bool IsCheckInSpecial => IsCheckInExpected || IsCheckInMissing || IsCheckInCorrected;
        public bool IsCheckOutSpecial => IsCheckOutExpected || IsCheckOutMissing || IsCheckOutCorrected; 
        public bool IsCheckOutMissingOrExpected => IsCheckOutMissing || IsCheckOutExpected;
        public bool ShouldShowCheckInLocationIcon => CanNavigateToDetails && IsCheckInSpecial;
        public bool ShouldShowCheckOutLocationIcon => CanNavigateToDetails && IsCheckOutSpecial;
        public bool ShouldTruncateLocation { get; private set; }
        public bool HasCorrectableStatus { get; private set; }
        public Guid Xbot { get; private set; }
        public IEnumerable<Stop> CorrectionStopOptions {get; set; }
        public bool IsCorrectionConfirmation { get; set; }
        public bool IsCorrectionTermExpiredAndDetailsView { get; set; }
        public bool? IsLineTrip { get; private set; }
        /// <summary>
        /// This is false when no trip is set or when IcDirectSupplement is false. Supplements turn
        /// off navigation to details and use separate accessibility wording.
        /// </summary>
        public bool IsSupplement => _trip?.IcDirectSupplement ?? false;

        // IGroupItemViewModel start
        public bool IsSelected
        {
            get => _isSelected;
            // IsSelectedChange is passed to SetProperty as the change callback. It rebuilds the
            // label with the selection state and then runs the caller's callback.
            set => SetProperty(ref _isSelected, value, IsSelectedChange);
        }
        /// <summary>
        /// This is replaced on every InitializeForOverview call. The single-argument overview path
        /// sets it to null.
        /// </summary>
        private Action OnIsSelectedChange { get; set; }
        public Command OnTapItemCommand { get; set; }
        // IGroupItemViewModel finish

        public TripSummaryViewModel(ITimeService timeService)
        {
            _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));
            // A freshly built instance shows the details skeleton until one of the initializers
            // supplies a trip.
            InitializeForSkeletonLoadingDetails();
        }

        /// <summary>
        /// The overview skeleton truncates locations and shows an empty organisation name, unlike
        /// the details skeleton. It does not clear _trip, so the accessibility label falls back to
        /// the loading text only because IsBusy is true.
        /// </summary>
        public TripSummaryViewModel InitializeForSkeletonLoadingOverview()
        {
            IsBusy = true;
            Transport = TransportType.Bus;
            TransportDescription = TransportType.Bus.Convert();
            PtoOrganisationName = string.Empty;
            CheckInTimestamp = AppResources.EmptyTimeFormat;
            CheckInLocation = AppResources.TripItemView_CheckInMissing;
            CheckOutTimestamp = AppResources.EmptyTimeFormat;
            CheckOutLocation = AppResources.TripItemView_CheckOutMissing;
            Fare = Money.FromCents(LoadingFare).AmountInEuros;
            CanNavigateToDetails = false;
            ShouldTruncateLocation = true;
            UpdateAccessibilityLabel();

            return this;
        }

        public TripSummaryViewModel InitializeForSkeletonLoadingDetails()
        {
            IsBusy = true;
            Transport = TransportType.Bus;
            TransportDescription = TransportType.Bus.Convert();
            PtoOrganisationName = LoadingPtoOrganisationName;
            CheckInTimestamp = AppResources.EmptyTimeFormat;
            CheckInLocation = AppResources.TripItemView_CheckInMissing;
            CheckOutTimestamp = AppResources.EmptyTimeFormat;
            CheckOutLocation = AppResources.TripItemView_CheckOutMissing;
            Fare = Money.FromCents(LoadingFare).AmountInEuros;
            CanNavigateToDetails = false;
            ShouldTruncateLocation = false;
            UpdateAccessibilityLabel();

            return this;
        }

        public TripSummaryViewModel InitializeForOverview(CroTrip trip)
        {
            // The single-argument overload allows navigation and drops any selection callback,
            // because the optional parameter defaults to null.
            return InitializeForOverview(trip, true);
        }

        public TripSummaryViewModel InitializeForOverview(CroTrip trip, bool canNavigateToDetails, Action onIsSelectedChange = null)
        {
            // _trip must be set before Initialize runs, because Initialize reads
            // IsCheckInCorrected and IsCheckOutCorrected, which depend on _trip.
            _trip = trip ?? throw new ArgumentNullException(nameof(trip));
            Initialize(trip);
            // Supplements never navigate to details, whatever the caller passes. IsSupplement
            // reads the _trip that was just assigned.
            CanNavigateToDetails = canNavigateToDetails && !IsSupplement;
            InfoMessage = null;
            IsWaitingForLateTaps = false;
            ErrorMessage = null;
            ShouldTruncateLocation = true;
            HasCorrectableStatus = false;
            OnIsSelectedChange = onIsSelectedChange;
            // A new command is created on each call. Tapping toggles IsSelected, which rebuilds
            // the label through IsSelectedChange and then calls OnIsSelectedChange.
            OnTapItemCommand = new Command(() => { IsSelected = !IsSelected; });
            // The label is built last because it reads CanNavigateToDetails and the cleared
            // messages set just above.
            UpdateAccessibilityLabel();

            return this;
        }

        public TripSummaryViewModel InitializeForDetails(CroTripDetails receiptTrip)
        {
            // CroTripDetails is stored in the same _trip field, so every status flag and label
            // helper works on it unchanged.
            _trip = receiptTrip ?? throw new ArgumentNullException(nameof(receiptTrip));
            Initialize(receiptTrip);
            CanNavigateToDetails = false;
            ShouldTruncateLocation = false;
            OnPropertyChanged(nameof(ShowNavigationSkeleton));
            // The error message must be set first, the info message second and the correctable
            // attributes third. UpdateAccessibilityLabel runs last because it reads the resulting
            // InfoMessage, ErrorMessage and IsWaitingForLateTaps.
            DetermineErrorMessage(receiptTrip);
            DetermineInfoMessage(receiptTrip);
            DetermineCorrectableAttributes(receiptTrip);
            UpdateAccessibilityLabel();

            return this;
        }

        /// <summary>
        /// This overload checks tokenSummary for null and otherwise fills only the base trip
        /// fields. InfoMessage, ErrorMessage and the correction attributes keep whatever values
        /// they already had.
        /// </summary>
        public TripSummaryViewModel InitializeForDetails(CroTripDetails receiptTrip, TokenSummaryWithXtat tokenSummary)
        {
            _trip = receiptTrip ?? throw new ArgumentNullException(nameof(receiptTrip));
            if (tokenSummary == null)
            {
                throw new ArgumentNullException(nameof(tokenSummary));
            }
            Initialize(receiptTrip);
            CanNavigateToDetails = false;
            ShouldTruncateLocation = false;
            UpdateAccessibilityLabel();

            return this;
        }

        /// <summary>
        /// This clears the messages and flags for the correction flow but leaves the trip data,
        /// IsCorrectionConfirmation and the accessibility label as they were.
        /// </summary>
        public TripSummaryViewModel ReInitializeForTripCorrection()
        {
            CanNavigateToDetails = false;
            InfoMessage = null;
            IsWaitingForLateTaps = false;
            ErrorMessage = null;
            ShouldTruncateLocation = true;
            HasCorrectableStatus = false;
            IsCorrectionTermExpiredAndDetailsView = false;
            
            return this;
        }

        /// <summary>
        /// selectedStop must be non-null when the trip's status is CheckInMissing or
        /// CheckOutMissing, because its Name is read there. When check-in is missing, only
        /// CheckInLocation is replaced. When neither side is missing, neither location changes.
        /// </summary>
        public TripSummaryViewModel ReInitializeForTripCorrectionConfirmation(LocalizedStop selectedStop)
        {
            CanNavigateToDetails = false;
            InfoMessage = null;
            IsWaitingForLateTaps = false;
            ErrorMessage = null;
            ShouldTruncateLocation = true;
            HasCorrectableStatus = false;
            // Setting IsCorrectionConfirmation makes later accessibility labels leave out the
            // transport, organisation and price intro.
            IsCorrectionConfirmation = true;
            IsCorrectionTermExpiredAndDetailsView = false;

            if (IsCheckInMissing)
            {
                CheckInLocation = selectedStop.Name;
            }
            else if (IsCheckOutMissing)
            {
                CheckOutLocation = selectedStop.Name;
            }
            
            return this;
        }
        
        public TripSummaryViewModel ReInitializeForOverview(TripSummaryViewModel newTrip)
        {
            // This reuses the other instance's trip on the overview path, with navigation allowed
            // and no selection callback. If that instance never received a trip, the null check in
            // InitializeForOverview throws ArgumentNullException.
            return InitializeForOverview(newTrip._trip);
        }

        private void Initialize(CroTrip croTrip)
        {
            IsBusy = false;
            var trip = croTrip.Trip;
            
            // A trip already corrected from a missing check-in shows the empty time format instead
            // of a timestamp. Its location text still comes from DetermineCheckInLocation.
            var checkInLocationMissing = croTrip.CorrectedFromType == CorrectedFromType.AlreadyCorrected && IsCheckInCorrected;
            var checkOutLocationMissing = croTrip.CorrectedFromType == CorrectedFromType.AlreadyCorrected && IsCheckOutCorrected;
            
            Id = trip.Id;
            Transport = trip.Transport;
            TransportDescription = trip.Transport.Convert();
            PtoOrganisationName = trip.OrganisationName;
            CheckInLocation = DetermineCheckInLocation(trip);
            CheckInTimestamp = checkInLocationMissing ? AppResources.EmptyTimeFormat : _timeService.GetTimeLabel(trip.CheckInTimestamp);
            CheckOutLocation = DetermineCheckOutLocation(trip);
            CheckOutTimestamp = checkOutLocationMissing ? AppResources.EmptyTimeFormat : _timeService.GetTimeLabel(trip.CheckOutTimestamp);
            Fare = Money.FromCents(trip.Fare).AmountInEuros;
            Xbot = trip.Xbot;

            // PreviousFare prefers the fare of the trip this one was corrected from, then
            // SupersedesFare, and is null otherwise. For example, a null CorrectedFrom with a
            // SupersedesFare value gives that superseded fare as the previous fare.
            if (croTrip.CorrectedFrom != null)
            {
                PreviousFare = Money.FromCents(croTrip.CorrectedFrom.Fare).AmountInEuros;
            }
            else if(croTrip.SupersedesFare.HasValue)
            {
                PreviousFare = Money.FromCents(croTrip.SupersedesFare.Value).AmountInEuros;
            }
            else
            {
                PreviousFare = null;
            }
        }

        /// <summary>
        /// This runs only on the single-argument details path.
        /// </summary>
        private void DetermineCorrectableAttributes(CroTripDetails receiptTrip)
        {
            HasCorrectableStatus = receiptTrip.CorrectionOptions?.CorrectableStatus == CorrectableStatus.Correctable;
            // This flag is only ever set to true here. Clearing it is left to the correction
            // ReInitialize methods.
            if (receiptTrip.CorrectionOptions?.CorrectableStatus == CorrectableStatus.CorrectionTermExpired)
            {
                IsCorrectionTermExpiredAndDetailsView = true;
            }

            // When the trip is not correctable, CorrectionStopOptions and IsLineTrip keep their
            // earlier values instead of being cleared.
            if (HasCorrectableStatus)
            {
                CorrectionStopOptions = receiptTrip.CorrectionOptions?.Stops;
                IsLineTrip = receiptTrip.CorrectionOptions?.OnboardValidation;
            }
        }

        /// <summary>
        /// The status wins over the recorded location, so an expected or missing check-in always
        /// shows its resource text. A null or empty location otherwise becomes the unknown-stop
        /// text.
        /// </summary>
        private static string DetermineCheckInLocation(Trip trip)
        {
            if (trip.Status == TripStatus.CheckInExpected)
            {
                return AppResources.TripItemView_CheckInExpected;
            }

            if (trip.Status == TripStatus.CheckInMissing)
            {
                return AppResources.TripItemView_CheckInMissing;
            }
            
            return string.IsNullOrEmpty(trip.CheckInLocation) ? AppResources.TripItemView_UnknownStopName : trip.CheckInLocation;
        }

        /// <summary>
        /// This mirrors DetermineCheckInLocation for the check-out side, using the check-out
        /// statuses and the check-out location.
        /// </summary>
        private static string DetermineCheckOutLocation(Trip trip)
        {
            if (trip.Status == TripStatus.CheckOutExpected)
            {
                return AppResources.TripItemView_CheckOutExpected;
            }

            if (trip.Status == TripStatus.CheckOutMissing)
            {
                return AppResources.TripItemView_CheckOutMissing;
            }

            return string.IsNullOrEmpty(trip.CheckOutLocation) ? AppResources.TripItemView_UnknownStopName : trip.CheckOutLocation;
        }

        private void DetermineErrorMessage(CroTripDetails receiptTrip)
        {
            // Only the NotCorrectable status produces an error. Any other status, or missing
            // CorrectionOptions, clears the error.
            ErrorMessage = receiptTrip.CorrectionOptions?.CorrectableStatus == CorrectableStatus.NotCorrectable ?
                AppResources.TripItemView_ErrorMessage_NotCorrectable : null;
        }

        private void DetermineInfoMessage(CroTripDetails receiptTrip)
        {
            // The flag is reset first, so only the WaitingForLateTaps branch below can set it
            // again.
            IsWaitingForLateTaps = false;
            // A CorrectedFromType takes precedence over the correction status. For example, an
            // AlreadyCorrected trip whose status is WaitingForLateTaps shows the already-corrected
            // text, and IsWaitingForLateTaps stays false.
            if (receiptTrip.CorrectedFromType != null)
            {
                InfoMessage = receiptTrip.CorrectedFromType switch 
                {
                    CorrectedFromType.AlreadyCorrected => AppResources.TripItemView_InfoMessage_AlreadyCorrected,
                    CorrectedFromType.Correctable => AppResources.TripItemView_InfoMessage_LateTapCorrected,
                    _ => null
                };
            }
            else
            {
                InfoMessage = receiptTrip.CorrectionOptions?.CorrectableStatus switch
                {
                    CorrectableStatus.WaitingForLateTaps => DetermineWaitingForLateTapsInfoMessage(receiptTrip),
                    CorrectableStatus.NoStops => AppResources.TripItemView_InfoMessage_NoStops,
                    CorrectableStatus.TripNotSupported => AppResources.TripItemView_InfoMessage_TripNotSupported,
                    CorrectableStatus.CorrectionTermExpired => AppResources.TripItemView_InfoMessage_Expired,
                    CorrectableStatus.TechnicalError => AppResources.TripItemView_InfoMessage_TechnicalError,
                    _ => null
                };
            }
        }

        /// <summary>
        /// This is reached only when CorrectionOptions?.CorrectableStatus equals
        /// WaitingForLateTaps, so CorrectionOptions is non-null here. It returns just the deadline
        /// date, one day after the correction window start. CreateAccessibilityLabelForMessage
        /// places that date between the two WaitingForLateTaps resource fragments.
        /// </summary>
        private string DetermineWaitingForLateTapsInfoMessage(CroTripDetails receiptTrip)
        {
            var localCorrectionDeadline = _timeService.ToLocalTime(receiptTrip.CorrectionOptions.CorrectionWindowStart?.AddDays(1));
            IsWaitingForLateTaps = true;
            // The "d MMMM" format gives the day without a leading zero and the full month name in
            // the UI culture. For example, 4 March reads as "4 March" in an English UI.
            return localCorrectionDeadline?.ToString("d MMMM", CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// The label is made of six parts, and empty parts leave spaces behind that Trim removes
        /// only at the ends. The message and the go-to-details text sit next to each other with no
        /// space between them. The selection state is included only when selectable is true, which
        /// only IsSelectedChange passes.
        /// </summary>
        public void UpdateAccessibilityLabel(LocalizedStop selectedStop = null, bool selectable = false)
        {
            if (IsBusy || _trip == null)
            {
                AccessibilityLabel = AppResources.TripItemView_AccessibilityLabel_LoadingState;
                return;
            }

            var selectMessage = IsSelected ? AppResources.TripExportSelectTripsPage_TripItemCheckedAccessibilityLabel : 
                AppResources.TripExportSelectTripsPage_TripItemUncheckedAccessibilityLabel;

            AccessibilityLabel = string.Format(CultureInfo.CurrentUICulture, "{0} {1} {2} {3}{4} {5}",
                IsCorrectionConfirmation ? string.Empty : CreateAccessibilityLabelTripTypeWithPrice(),
                CreateAccessibilityLabelForCheckIn(selectedStop),
                CreateAccessibilityLabelForCheckOut(selectedStop),
                IsSupplement ? string.Empty : CreateAccessibilityLabelForMessage(),
                CanNavigateToDetails ? AppResources.TripItemView_AccessibilityLabel_GoToDetails : string.Empty,
                selectable ? selectMessage : string.Empty).Trim();
        }

        private string CreateAccessibilityLabelTripTypeWithPrice()
        {
            // This reads the raw fare from the trip rather than the Fare property and formats it
            // with cents. A supplement's intro leaves out the transport type and the organisation.
            var transportType = _trip.Trip.Transport.Convert();
            var currency = _trip.Trip.Fare.ToPresentableCurrency(CentFormat.IncludeCents);
            if (!IsSupplement)
            {
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_IntroWithPtoFormat,
                    transportType,
                    _trip.Trip.OrganisationName,
                    currency);
            }
            
            return string.Format(
                CultureInfo.CurrentUICulture,
                AppResources.TripItemView_AccessibilityLabel_ICDirectSupplementIntro,
                currency);
        }

        /// <summary>
        /// The checks run in order: a supplement, then a real check-in, then a stop the user picked
        /// for a missing check-in, then a check-in corrected from a missing one, and finally the
        /// expected or missing text.
        /// </summary>
        private string CreateAccessibilityLabelForCheckIn(LocalizedStop selectedCheckInStop = null)
        {
            if (IsSupplement)
            {
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_CheckInFormatSupplement, 
                    _timeService.GetTimeLabelForAccessibility(_trip.Trip.CheckInTimestamp),
                    _trip.Trip.CheckInLocation);
            }

            // A real check-in needs both a timestamp and a location and must not be one corrected
            // from a missing check-in.
            if (HasCheckIn(_trip.Trip))
            {
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_CheckInFormat, 
                    _timeService.GetTimeLabelForAccessibility(_trip.Trip.CheckInTimestamp),
                    _trip.Trip.CheckInLocation);
            }

            if (selectedCheckInStop != null && IsCheckInMissing)
            {
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_CheckInCorrectedFormat,
                    selectedCheckInStop.Name);
            }
            
            // This uses CheckInLocation, which may have been replaced by
            // ReInitializeForTripCorrectionConfirmation.
            if (IsCheckInCorrected)
            {
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_CheckInCorrectedFormat,
                    CheckInLocation);
            }

            return IsCheckInExpected
                ? AppResources.TripItemView_AccessibilityLabel_CheckInExpected
                : AppResources.TripItemView_AccessibilityLabel_CheckInMissing;
        }

        /// <summary>
        /// This follows the same order as the check-in label. A supplement with no check-out yields
        /// an empty part instead of a missing-check-out text.
        /// </summary>
        private string CreateAccessibilityLabelForCheckOut(LocalizedStop selectedCheckOutStop = null)
        {
            if (IsSupplement)
            {
                if (!HasCheckOut(_trip.Trip))
                {
                    return string.Empty;
                }
                
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_CheckOutFormatSupplement, 
                    _timeService.GetTimeLabelForAccessibility(_trip.Trip.CheckOutTimestamp),
                    _trip.Trip.CheckOutLocation);
            }
            if (HasCheckOut(_trip.Trip))
            {
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_CheckOutFormat, 
                    _timeService.GetTimeLabelForAccessibility(_trip.Trip.CheckOutTimestamp),
                    _trip.Trip.CheckOutLocation);
            }

            if (selectedCheckOutStop != null && IsCheckOutMissing)
            {
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_CheckOutCorrectedFormat,
                    selectedCheckOutStop.Name);
            }

            if (IsCheckOutCorrected)
            {
                return string.Format(
                    CultureInfo.CurrentUICulture,
                    AppResources.TripItemView_AccessibilityLabel_CheckOutCorrectedFormat,
                    CheckOutLocation);
            }

            return IsCheckOutExpected
                ? AppResources.TripItemView_AccessibilityLabel_CheckOutExpected
                : AppResources.TripItemView_AccessibilityLabel_CheckOutMissing;
        }

        /// <summary>
        /// Only one message is spoken, and an info message takes precedence over an error message.
        /// When waiting for late taps, the date in InfoMessage is wrapped between the two fixed
        /// resource fragments.
        /// </summary>
        private string CreateAccessibilityLabelForMessage()
        {
            if (ShouldShowInfoMessage)
            {
                if (IsWaitingForLateTaps)
                {
                    return string.Format(
                        CultureInfo.CurrentUICulture, 
                        "{0}{1}{2}", 
                        AppResources.TripItemView_InfoMessage_WaitingForLateTaps_PartOne, 
                        InfoMessage, 
                        AppResources.TripItemView_InfoMessage_WaitingForLateTaps_PartTwo);
                }

                return InfoMessage;
            }

            if (ShouldShowErrorMessage)
            {
                return ErrorMessage;
            }

            return string.Empty;
        }

        /// <summary>
        /// The label is rebuilt before the external callback runs, so the callback sees the updated
        /// selection text.
        /// </summary>
        private void IsSelectedChange()
        {
            UpdateAccessibilityLabel(null, true);
            OnIsSelectedChange?.Invoke();
        }

        /// <summary>
        /// These helpers combine null checks with the corrected flags, so they depend on _trip
        /// already being set.
        /// </summary>
        private bool HasCheckIn(Trip trip) => trip.CheckInTimestamp != null && trip.CheckInLocation != null && !IsCheckInCorrected;

        private bool HasCheckOut(Trip trip) => trip.CheckOutTimestamp != null && trip.CheckOutLocation != null && !IsCheckOutCorrected;
        
        /// <summary>
        /// Every bindable property, including the computed ones, is announced here because most
        /// setters raise nothing. A new bindable property needs its own line here, or views will
        /// not refresh it after initialization.
        /// </summary>
        public void UpdateView()
        {
            OnPropertyChanged(nameof(Id));
            OnPropertyChanged(nameof(Xbot));
            OnPropertyChanged(nameof(GroupHeaderText));
            OnPropertyChanged(nameof(AccessibilityLabel));
            OnPropertyChanged(nameof(CanNavigateToDetails));
            OnPropertyChanged(nameof(Transport));
            OnPropertyChanged(nameof(TransportDescription));
            OnPropertyChanged(nameof(PtoOrganisationName));
            OnPropertyChanged(nameof(IsLineTrip));
            OnPropertyChanged(nameof(CheckInTimestamp));
            OnPropertyChanged(nameof(CheckInLocation));
            OnPropertyChanged(nameof(IsCheckInCorrected));
            OnPropertyChanged(nameof(IsCheckInMissing));
            OnPropertyChanged(nameof(IsCheckInSpecial));
            OnPropertyChanged(nameof(IsCheckInExpected));
            OnPropertyChanged(nameof(ShouldShowCheckInLocationIcon));
            OnPropertyChanged(nameof(CheckOutTimestamp));
            OnPropertyChanged(nameof(CheckOutLocation));
            OnPropertyChanged(nameof(IsCheckOutCorrected));
            OnPropertyChanged(nameof(IsCheckOutMissing));
            OnPropertyChanged(nameof(IsCheckOutSpecial));
            OnPropertyChanged(nameof(IsCheckOutExpected));
            OnPropertyChanged(nameof(IsCheckOutMissingOrExpected));
            OnPropertyChanged(nameof(ShouldShowCheckOutLocationIcon));
            OnPropertyChanged(nameof(PreviousFare));
            OnPropertyChanged(nameof(Fare));
            OnPropertyChanged(nameof(ShouldShowInfoMessage));
            OnPropertyChanged(nameof(InfoMessage));
            OnPropertyChanged(nameof(ShouldShowErrorMessage));
            OnPropertyChanged(nameof(ErrorMessage));
            OnPropertyChanged(nameof(IsWaitingForLateTaps));
            OnPropertyChanged(nameof(HasCorrectableStatus));
            OnPropertyChanged(nameof(CorrectionStopOptions));
            OnPropertyChanged(nameof(IsCorrectionConfirmation));
            OnPropertyChanged(nameof(IsCorrectionTermExpiredAndDetailsView));
            OnPropertyChanged(nameof(IsBusy));
            OnPropertyChanged(nameof(IsFirst));
            OnPropertyChanged(nameof(ShouldTruncateLocation));
            OnPropertyChanged(nameof(IsSelected));
            OnPropertyChanged(nameof(OnTapItemCommand));
            OnPropertyChanged(nameof(IsSupplement));
            OnPropertyChanged(nameof(IsTripDetailsView));
            OnPropertyChanged(nameof(ShowNavigationSkeleton));
        }
        
        /// <summary>
        /// The copy shares _trip, CorrectionStopOptions, OnIsSelectedChange and OnTapItemCommand
        /// with the original. The shared command's closure still toggles IsSelected on the original
        /// instance, not on the copy.
        /// </summary>
        public TripSummaryViewModel Clone()
        {
            return (TripSummaryViewModel)MemberwiseClone();
        }
    }
}
