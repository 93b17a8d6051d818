/*
 * Keeps a paged, date-grouped list of payments for the selected payment card and drives the page's
 * loading, error and end-of-list states. A full refresh starts again from offset 0 and replaces
 * the list. The next-batch command asks for the page at the offset the last response returned and
 * merges it into the groups already shown. Both go through RetrievePaymentsAsync, which drops any
 * response whose _paymentsVersion no longer matches, so a refresh or clear that starts while a
 * request is in flight takes precedence. Card changes, failed card retrieval and sign-out reach
 * the list through events subscribed in the constructor.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public class PaymentsPageViewModel : BasePageViewModel
{
    private readonly ITransitAccounts _transitAccounts;
    private readonly IPayments _payments;
    private readonly ITimeService _timeService;

    private bool _paymentsRefreshing;
    private bool _noMorePaymentsAvailable;
    private int _currentOffset;
    /// <summary>
    /// Incremented by each refresh and clear; RetrievePaymentsAsync compares it before and after
    /// its await to detect a stale response.
    /// </summary>
    private int _paymentsVersion;
    private LayoutState _currentState;
    private LayoutState _currentBatchState;
    private string _currentCustomBatchState;

    private PaymentSummaryViewModel _loadingViewModel;

    public PaymentSummaryViewModel LoadingViewModel
    {
        get
        {
            // Created once and then reused, so the skeleton placeholder is the same instance for
            // every read.
            return _loadingViewModel ?? (_loadingViewModel = new PaymentSummaryViewModel().InitializeForSkeletonLoading());
        }
    }

    public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }

    public FailedAndTryAgainViewModel FooterFailedAndTryAgainViewModel { get; }

    public ICommand RefreshPaymentsCommand { get; }

    public ICommand RetrieveNextPaymentsBatchCommand { get; }

    public ObservableCollection<PaymentSummaryViewGroup> Payments { get; private set; } = new ObservableCollection<PaymentSummaryViewGroup>();

    /// <summary>
    /// Holds the groups last loaded by a refresh, and by batches on iOS. SetPaymentsLayoutState
    /// copies it back into Payments after an error, so a failed refresh does not leave the list
    /// blank.
    /// </summary>
    private List<PaymentSummaryViewGroup> _actualPayments = new List<PaymentSummaryViewGroup>();

    public PaymentsPageViewModel(ITransitAccounts transitAccounts, IPayments payments, ITimeService timeService, IAuthenticationService authenticationService,
        FailedAndTryAgainViewModel failedAndTryAgainViewModel, FailedAndTryAgainViewModel footerFailedAndTryAgainViewModel, IAnalyticsService analyticsService)
        : base(analyticsService)
    {
        _transitAccounts = transitAccounts ?? throw new ArgumentNullException(nameof(transitAccounts));
        _payments = payments ?? throw new ArgumentNullException(nameof(payments));
        _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));

        if (authenticationService == null)
        {
            throw new ArgumentNullException(nameof(authenticationService));
        }

        // Command starts the async lambda and does not await it, so both methods catch and report
        // their own exceptions.
        RefreshPaymentsCommand = new Command(async () => await RefreshPaymentsAsync().ConfigureAwait(false));
        RetrieveNextPaymentsBatchCommand = new Command(async () => await RetrieveNextPaymentsBatchAsync().ConfigureAwait(false));

        FailedAndTryAgainViewModel = failedAndTryAgainViewModel;
        FooterFailedAndTryAgainViewModel = footerFailedAndTryAgainViewModel;

        // Retry from the full-page error repeats a refresh, while retry from the footer error only
        // asks for the next batch again.
        FailedAndTryAgainViewModel.Command = RefreshPaymentsCommand;
        FooterFailedAndTryAgainViewModel.Command = RetrieveNextPaymentsBatchCommand;

        _transitAccounts.SelectedPaymentCardChanged += TransitAccountsSelectedTransitAccountChanged;
        _transitAccounts.RetrievingPaymentCardsFailed += TransitAccountsRetrievingTransitAccountsFailed;
        authenticationService.UserSignedOut += AuthenticationService_UserLoggedOut;

        // Starting as Empty lets ShowEmptyPayments be true before the first load, with no batch
        // footer shown.
        CurrentState = LayoutState.Empty;
        CurrentBatchState = LayoutState.None;
    }

    /// <summary>
    /// Only Loading and Error change anything; other states are ignored. Loading swaps in an empty
    /// collection so the skeleton shows, but leaves _actualPayments intact so that Error can
    /// restore the previous groups.
    /// </summary>
    private void SetPaymentsLayoutState(LayoutState state)
    {
        if (state == LayoutState.Loading)
        {
            CurrentState = LayoutState.Loading;
            CurrentBatchState = LayoutState.None;
            Payments = new ObservableCollection<PaymentSummaryViewGroup>();
            OnPropertyChanged(nameof(Payments));
        }
        else if (state == LayoutState.Error)
        {
            CurrentState = LayoutState.Error;
            CurrentBatchState = LayoutState.None;
            PaymentsRefreshing = false;

            if (_actualPayments.Count > 0)
            {
                Payments = new ObservableCollection<PaymentSummaryViewGroup>(_actualPayments);
                OnPropertyChanged(nameof(Payments));
            }
        }
    }

    /// <summary>
    /// With a card selected, the list is reloaded from offset 0 through the command. With none
    /// selected, it is cleared, which also invalidates any request in flight.
    /// </summary>
    private void TransitAccountsSelectedTransitAccountChanged(object sender, EventArgs e)
    {
        if (_transitAccounts.SelectedPaymentCard != null)
        {
            RefreshPaymentsCommand.Execute(null);
        }
        else
        {
            ClearPayments();
        }
    }

    private void TransitAccountsRetrievingTransitAccountsFailed(object sender, EventArgs e)
    {
        ClearPayments();
    }

    private void AuthenticationService_UserLoggedOut(object sender, EventArgs e)
    {
        ClearPayments();
    }

    public LayoutState CurrentState
    {
        get { return _currentState; }
        set => SetProperty(ref _currentState, value);
    }

    public LayoutState CurrentBatchState
    {
        get { return _currentBatchState; }
        set
        {
            SetProperty(ref _currentBatchState, value);
            // Any state other than Custom clears the custom label, so RetrievePaymentsAsync sets
            // Custom before it writes the label.
            if (value != LayoutState.Custom)
            {
                CurrentCustomBatchState = string.Empty;
            }
        }
    }

    public string CurrentCustomBatchState
    {
        get { return _currentCustomBatchState; }
        set => SetProperty(ref _currentCustomBatchState, value);
    }

    public bool PaymentsRefreshing
    {
        get { return _paymentsRefreshing; }
        set => SetProperty(ref _paymentsRefreshing, value);
    }

    private bool PaymentsLoading
    {
        // True while either a full load or a batch load is running; RetrieveNextPaymentsBatchAsync
        // uses it to block overlapping requests.
        get { return CurrentState == LayoutState.Loading || CurrentBatchState == LayoutState.Loading; }
    }

    public bool NoMorePaymentsAvailable
    {
        get { return _noMorePaymentsAvailable; }
        private set => SetProperty(ref _noMorePaymentsAvailable, value);
    }

    public int CurrentOffset
    {
        get { return _currentOffset; }
        private set => SetProperty(ref _currentOffset, value);
    }

    private bool PaymentsEmptyOrUninitialized
    {
        get { return CurrentState == LayoutState.None || CurrentState == LayoutState.Empty; }
    }

    public bool ShowEmptyPayments
    {
        // Change notification for this value is raised only in RefreshPaymentsAsync's finally
        // block.
        get { return PaymentsEmptyOrUninitialized && !PaymentsRefreshing && !HasPayments && !PaymentsLoading; }
    }

    public bool HasPayments
    {
        get { return _actualPayments.Count > 0; }
    }

    public async Task RefreshPaymentsAsync()
    {
        try
        {
            // Incrementing before the request makes any earlier refresh or batch still awaiting
            // its response get null back and leave the list alone.
            _paymentsVersion++;
            SetPaymentsLayoutState(LayoutState.Loading);

            var payments = await RetrievePaymentsAsync(offset: 0).ConfigureAwait(false);
            if (payments == null)
            {
                // A newer refresh or clear took over and owns the layout state, so nothing is
                // changed here, though the finally block still runs.
                return;
            }

            _actualPayments = new List<PaymentSummaryViewGroup>();

            if (payments.Count > 0)
            {
                _actualPayments.AddRange(payments);
            }

            Payments = new ObservableCollection<PaymentSummaryViewGroup>(_actualPayments);
            CurrentState = LayoutState.None;
            OnPropertyChanged(nameof(Payments));
            OnPropertyChanged(nameof(HasPayments));
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);

            // If the card was deselected meanwhile, the list is cleared instead of showing an
            // error for a card that is no longer selected.
            if (_transitAccounts.SelectedPaymentCard == null)
            {
                ClearPayments();
            }
            else
            {
                SetPaymentsLayoutState(LayoutState.Error);
            }
        }
        finally
        {
            PaymentsRefreshing = false;
            OnPropertyChanged(nameof(ShowEmptyPayments));
        }
    }

    public async Task RetrieveNextPaymentsBatchAsync()
    {
        // Skips the request while a refresh or any load is running, after the last page, or while
        // the whole page shows an error, so scrolling cannot start overlapping or pointless
        // requests.
        if (PaymentsRefreshing || PaymentsLoading || NoMorePaymentsAvailable ||
            CurrentState == LayoutState.Error) { return; }

        CurrentBatchState = LayoutState.Loading;

        try
        {
            var payments = await RetrievePaymentsAsync(CurrentOffset).ConfigureAwait(false);
            if (payments == null)
            {
                return;
            }

            // On iOS the groups are merged into a copied list, which then replaces the collection.
            // On other platforms, groups and payments are added to the bound collection in place.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var modifiablePayments = Payments.ToList();

                ProcessPaymentsBatch(payments, modifiablePayments);

                _actualPayments = modifiablePayments;
                Payments = new ObservableCollection<PaymentSummaryViewGroup>(_actualPayments);
            }
            else
            {
                ProcessPaymentsBatch(payments, Payments);
            }

            OnPropertyChanged(nameof(Payments));
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);

            if (_transitAccounts.SelectedPaymentCard == null)
            {
                // Setting this flag stops further batch requests until a refresh reads a new
                // end-of-list flag.
                NoMorePaymentsAvailable = true;
                ClearPayments();
            }
            else
            {
                // Only the footer shows the error and the loaded payments stay visible; its retry
                // calls this method again with the same CurrentOffset.
                CurrentBatchState = LayoutState.Error;
            }
        }
    }

    private async Task<List<PaymentSummaryViewGroup>> RetrievePaymentsAsync(int offset)
    {
        // Captured before the await; comparing it afterwards tells whether a refresh or clear
        // happened while the request was running.
        var version = _paymentsVersion;
        // With no card selected, no request is made and an empty page marked as the end of the
        // list is used instead.
        var payments = _transitAccounts.SelectedPaymentCard != null
            ? await _payments.RetrievePaymentsAsync(_transitAccounts.SelectedPaymentCard.Xtat, offset).ConfigureAwait(false)
            : new GenericPaginatedListOfPaymentSummary()
            {
                EndOfListReached = true,
                Offset = 0,
                Items = new List<PaymentSummary>()
            };

        // A response for a list that was since refreshed or cleared is dropped.
        if (version != _paymentsVersion)
        {
            return null;
        }

        // The next batch starts from the offset the response reports, not one computed from the
        // item count.
        CurrentOffset = payments.Offset;
        NoMorePaymentsAvailable = payments.EndOfListReached;

        // The no-more-data footer appears only when something was shown: a later batch (offset not
        // 0) or a first page with items. For example, an empty first page with EndOfListReached
        // gives None, leaving the empty-list view on its own.
        if ((offset != 0 || payments.Items.Any()) && NoMorePaymentsAvailable)
        {
            CurrentBatchState = LayoutState.Custom;
            CurrentCustomBatchState = "NoMoreDataAvailable";
        }
        else
        {
            CurrentBatchState = LayoutState.None;
        }

        // Payments are sorted newest first and grouped by the date label from the time service.
        // Each payment becomes a PaymentSummaryViewModel, and each group is converted for the
        // view.
        return payments
            .Items
            .OrderByDescending(payment => payment.TransactionTimestamp)
            .ToNamedGroupList(GetDateTimeLabel, Map)
            .Select(PaymentSummaryViewGroup.Convert)
            .ToList();
    }

    /// <summary>
    /// Groups are matched by Name. An unmatched group is appended whole; a matched one receives
    /// only payments whose Id it does not already hold, so overlapping pages add no duplicates.
    /// SingleOrDefault throws if two existing groups share the name.
    /// </summary>
    private static void ProcessPaymentsBatch(List<PaymentSummaryViewGroup> retrievedPaymentsBatch,
        ICollection<PaymentSummaryViewGroup> payments)
    {
        foreach (var newGroup in retrievedPaymentsBatch)
        {
            var existingGroup = payments.SingleOrDefault(group => group.Name == newGroup.Name);
            if (existingGroup == null)
            {
                payments.Add(newGroup);
            }
            else
            {
                foreach (var newPayment in newGroup.Where(newPayment =>
                    !existingGroup.Exists(payment => payment.Id == newPayment.Id)))
                {
                    existingGroup.Add(newPayment);
                }
            }
        }
    }

    /// <summary>
    /// Incrementing the version makes any request still in flight be dropped when it returns.
    /// </summary>
    private void ClearPayments()
    {
        _paymentsVersion++;
        _actualPayments = new List<PaymentSummaryViewGroup>();
        Payments = new ObservableCollection<PaymentSummaryViewGroup>();
        OnPropertyChanged(nameof(Payments));

        CurrentState = LayoutState.None;
        CurrentBatchState = LayoutState.None;
    }

    /// <summary>
    /// Receipts can be opened except while a full load is replacing the list.
    /// </summary>
    public bool CanNavigateToReceipt => CurrentState != LayoutState.Loading;

    private string GetDateTimeLabel(PaymentSummary paymentSummary)
    {
        // The returned label becomes the group name, which ProcessPaymentsBatch matches when
        // merging batches.
        return _timeService.GetDateTimeLabel(paymentSummary.TransactionTimestamp, AppResources.DateFormat, true);
    }

    private static PaymentSummaryViewModel Map(PaymentSummary paymentSummary)
    {
        return new PaymentSummaryViewModel().Initialize(paymentSummary);
    }
}
