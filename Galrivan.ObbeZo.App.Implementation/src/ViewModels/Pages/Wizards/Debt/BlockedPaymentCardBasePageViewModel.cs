/*
 * Loads the selected payment card's token details and turns its debt into an amount plus trips
 * grouped by date label. NavigatedToPage shows placeholder skeleton rows and runs
 * RetrieveTokenDetailsCommand, which each subclass assigns in its constructor and which ends in
 * RetrieveTokenDetailsAsync. That method moves CurrentState from Loading to None or Error. Every
 * CurrentState assignment calls the subclass's UpdateProperties so that derived properties
 * refresh. With no card selected yet, it subscribes to SelectedPaymentCardChanged and reloads when
 * the card arrives. NoDebtCommand, assigned through its public setter, runs when the card has no
 * debt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Exceptions;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt
{
    public abstract class BlockedPaymentCardBasePageViewModel : BasePageViewModel
    {
        protected readonly PaymentCardWithMessageViewModel _paymentCardWithMessageViewModel;
        protected readonly ITransitAccounts _transitAccounts;
        private readonly ITimeService _timeService;
        private readonly ITokens _tokens;
        private readonly ITransactions _transactions;
        private TokenDetails _tokenDetails;
        private LayoutState _currentState;
        private Money _openDebt;
        private IEnumerable<TripSummaryViewGroup> _debtTrips;
        /// <summary>
        /// Set for the duration of a token request so that overlapping calls return at once.
        /// </summary>
        private bool _busyWithTokenDetailsRetrieval;
        private string _errorMessage;
        /// <summary>
        /// Starts true; in this class only the debt-transaction refusal branch sets it to false.
        /// </summary>
        private bool _tryAgainButtonVisible = true;

        public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }
        public ICommand RetrieveTokenDetailsCommand { get; set; }

        public ICommand NoDebtCommand { get; set; }

        protected BlockedPaymentCardBasePageViewModel(
            PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
            ITransitAccounts transitAccounts,
            ITimeService timeService,
            ITokens tokens,
            IAnalyticsService analyticsService,
            FailedAndTryAgainViewModel failedAndTryAgainViewModel,
            ITransactions transactions)
            : base(analyticsService)
        {
            _paymentCardWithMessageViewModel = paymentCardWithMessageViewModel;
            _transitAccounts = transitAccounts;
            _timeService = timeService;
            _tokens = tokens;
            _transactions = transactions;
            FailedAndTryAgainViewModel = failedAndTryAgainViewModel;

            // This assignment calls the abstract UpdateProperties before the derived constructor
            // body has run. Overrides must therefore not depend on fields that the subclass sets
            // in its constructor.
            CurrentState = LayoutState.Loading;
            DebtTrips = new List<TripSummaryViewGroup>();

            FailedAndTryAgainViewModel.HasWhiteBackground = true;
            FailedAndTryAgainViewModel.CommandParameter = false;
            FailedAndTryAgainViewModel.ErrorMessage = AppResources.DebtCausePage_ErrorMessage;
        }

        protected abstract void UpdateProperties();

        public TokenDetails TokenDetails
        {
            get
            {
                return _tokenDetails;
            }

            set
            {
                SetProperty(ref _tokenDetails, value);
            }
        }

        public LayoutState CurrentState
        {
            get
            {
                return _currentState;
            }

            set
            {
                SetProperty(ref _currentState, value);
                // Runs after every assignment, even when SetProperty finds the value unchanged.
                UpdateProperties();
            }
        }

        public Money OpenDebt
        {
            get
            {
                return _openDebt;
            }

            set
            {
                SetProperty(ref _openDebt, value);
            }
        }

        public IEnumerable<TripSummaryViewGroup> DebtTrips
        {
            get
            {
                return _debtTrips;
            }

            private set
            {
                SetProperty(ref _debtTrips, value);
            }
        }

        /// <summary>
        /// Derived from CurrentState, so subclasses raise its change in UpdateProperties.
        /// </summary>
        public bool IsLoading => CurrentState == LayoutState.Loading;

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }

            set
            {
                SetProperty(ref _errorMessage, value);
                // Copied to the failure view so that the message shown there matches.
                FailedAndTryAgainViewModel.ErrorMessage = value;
            }
        }

        public bool TryAgainButtonVisible
        {
            get
            {
                return _tryAgainButtonVisible;
            }

            set
            {
                SetProperty(ref _tryAgainButtonVisible, value);
            }
        }

        public void NavigatedToPage()
        {
            // The skeleton is set before the load so that placeholder rows appear at once.
            DebtTrips = CreateDataForLoadingSkeleton();
            RetrieveTokenDetailsCommand.Execute(null);
            // The async command returns at its first pending await. This notification therefore
            // fires while the load may still be running, and it refreshes bindings even when the
            // state value is unchanged.
            OnPropertyChanged(nameof(CurrentState));
        }

        protected virtual async Task RetrieveTokenDetailsAsync(bool fromBlockedPaymentCardDebtCausePageView = false)
        {
            // A call made while a request is in flight is ignored; for example, a retry tap during
            // loading does nothing.
            if (_busyWithTokenDetailsRetrieval)
            {
                return;
            }

            // Every run starts from a zero amount and skeleton rows, so stale data is never shown
            // during a reload.
            OpenDebt = Money.Zero;
            DebtTrips = CreateDataForLoadingSkeleton();

            // With no card selected, the page stays in Loading and waits for
            // SelectedPaymentCardChanged, whose handler runs this method again.
            if (_paymentCardWithMessageViewModel.SelectedPaymentCard == null)
            {
                CurrentState = LayoutState.Loading;
                _busyWithTokenDetailsRetrieval = false;
                _transitAccounts.SelectedPaymentCardChanged += OnSelectedPaymentCardChanged;
                return;
            }

            // The flag is set before the first await so that any call arriving during the request
            // sees it.
            _busyWithTokenDetailsRetrieval = true;
            try
            {
                CurrentState = LayoutState.Loading;
                TokenDetails = await _tokens.RetrieveTokenDetailsAsync(_paymentCardWithMessageViewModel.SelectedPaymentCard.Xbot).ConfigureAwait(false);

                // Debt is nullable. A null debt is not equal to 0, so it continues past this
                // check, and the amount later becomes zero through GetValueOrDefault.
                if (TokenDetails.Debt == 0)
                {
                    CurrentState = LayoutState.None;
                    NoDebtCommand.Execute(null);
                    return;
                }

                // Only the debt cause page passes true. If no debt transaction can start on the
                // card, the page shows the payment term text as an error and hides the try-again
                // button.
                if (fromBlockedPaymentCardDebtCausePageView 
                    && !await _transactions.GetIsAbleToStartDebtTransactionOnTokenAsync(_paymentCardWithMessageViewModel.SelectedPaymentCard.Xbot).ConfigureAwait(false))
                {
                    CurrentState = LayoutState.Error;
                    ErrorMessage = AppResources.DebtPaymentTapTermDescription;
                    TryAgainButtonVisible = false;
                    return;
                }

                // An outstanding debt with no trips is treated as a failure. The exception is
                // handled by the catch below, which sets the Error state.
                if (!TokenDetails.DebtTrips.Any())
                {
                    DebtTrips = new List<TripSummaryViewGroup>();
                    throw new DebtTripsMissingException();
                }
                
                OpenDebt = Money.FromCents(TokenDetails.Debt.GetValueOrDefault());
                // Trips are grouped by the label from GetDateTimeLabel and each is mapped through
                // Map. Select is deferred, so the mapping runs each time the view enumerates
                // DebtTrips.
                DebtTrips = TokenDetails.DebtTrips.ToNamedGroupList(GetDateTimeLabel, Map).Select(namedGroup => TripSummaryViewGroup.Convert(namedGroup));
                CurrentState = LayoutState.None;
            }
            catch (Exception ex)
            {
                // Every failure, including missing debt trips, is logged to crash reporting and
                // shows the generic error message.
                Crashes.TrackError(ex);
                CurrentState = LayoutState.Error;
                ErrorMessage = AppResources.DebtCausePage_ErrorMessage;
            }
            finally
            {
                // Cleared on every exit from the try block, including the zero-debt and refusal
                // returns.
                _busyWithTokenDetailsRetrieval = false;
            }
        }

        /// <summary>
        /// Labels a trip by its check-in time, and uses the check-out time when the check-in label
        /// comes back null or empty.
        /// </summary>
        private string GetDateTimeLabel(Trip trip)
        {
            var dateTimeLabel = _timeService.GetDateTimeLabel(trip.CheckInTimestamp, AppResources.DateFormat);
            if (string.IsNullOrEmpty(dateTimeLabel))
            {
                dateTimeLabel = _timeService.GetDateTimeLabel(trip.CheckOutTimestamp, AppResources.DateFormat);
            }

            return dateTimeLabel;
        }

        private TripSummaryViewModel Map(Trip trip)
        {
            // A null trip in the grouped data throws here, at the time DebtTrips is enumerated.
            var croTripDetails = new CroTripDetails
            {
                Trip = trip ?? throw new ArgumentNullException(nameof(trip))
            };
            return new TripSummaryViewModel(_timeService).InitializeForDetails(
                    croTripDetails,
                    _transitAccounts.SelectedPaymentCard);
        }

        private ObservableCollection<TripSummaryViewGroup> CreateDataForLoadingSkeleton()
        {
            // One skeleton view model instance is used three times under a "Today" group, giving
            // three placeholder rows.
            var skeletonViewModel = new TripSummaryViewModel(_timeService).InitializeForSkeletonLoadingOverview();
            return new ObservableCollection<TripSummaryViewGroup>()
            {
                TripSummaryViewGroup.Convert(new NamedGroup<TripSummaryViewModel>(AppResources.Today, new List<TripSummaryViewModel>() { skeletonViewModel, skeletonViewModel, skeletonViewModel }))
            };
        }

        /// <summary>
        /// Reruns the load on each card change until a subclass's NavigatedFromPage removes this
        /// handler.
        /// </summary>
        protected void OnSelectedPaymentCardChanged(object sender, EventArgs e)
        {
            RetrieveTokenDetailsCommand.Execute(null);
        }
    }
}
