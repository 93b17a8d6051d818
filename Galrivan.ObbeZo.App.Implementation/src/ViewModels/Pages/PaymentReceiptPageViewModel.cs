/*
 * Loads one payment receipt for a stored token id and payment id, and exposes the flags that
 * decide which parts of the page are shown. Initialize stores the ids and runs the retrieve
 * command. Retrieval shows an empty receipt in the Loading state, then replaces it with one built
 * from the result. If retrieval fails, it clears the receipt, sets Error and reports the exception
 * to App Center Crashes. The failure view reuses the same command with false, so a retry repeats a
 * normal load.
 */
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public class PaymentReceiptPageViewModel : BasePageViewModel
{
    private readonly IPayments _payments;
    private readonly ITimeService _timeService;
    private Guid _xbot;
    private string _paymentId;
    private PaymentReceiptViewModel _paymentReceiptViewModel;
    private LayoutState _paymentReceiptCurrentState;
    public event EventHandler<CorrectedTripEventArgs> TripCorrected;

    public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }
    public Command<bool> RetrievePaymentReceiptCommand { get; }

    public Command<TripSummaryViewModel> ActionStartCorrection { get; set; }

    public event EventHandler<CopyServiceReferenceIdToClipboardEventArgs> CopyToClipboard;

    public PaymentReceiptViewModel PaymentReceiptViewModel
    {
        get => _paymentReceiptViewModel;
        set
        {
            // SetProperty only notifies this property, so the three flags derived from it are
            // raised by hand.
            SetProperty(ref _paymentReceiptViewModel, value);
            OnPropertyChanged(nameof(DisplayDetails));
            OnPropertyChanged(nameof(DisplayTrips));
            OnPropertyChanged(nameof(DisplayOverview));
        }
    }

    public LayoutState PaymentReceiptCurrentState
    {
        get => _paymentReceiptCurrentState;
        set
        {
            SetProperty(ref _paymentReceiptCurrentState, value);
            // Raised by hand because DisplayPayments is derived from this state.
            OnPropertyChanged(nameof(DisplayPayments));
        }
    }

    public bool DisplayPayments => PaymentReceiptCurrentState != LayoutState.Error;

    public bool DisplayDetails => PaymentReceiptViewModel != null;

    /// <summary>
    /// False when there is no receipt, when Trips is null, or when Trips has no groups.
    /// </summary>
    public bool DisplayTrips => DisplayDetails && PaymentReceiptViewModel.Trips != null &&
                                PaymentReceiptViewModel.Trips.Any();

    public bool DisplayOverview => DisplayDetails && PaymentReceiptViewModel.ShowOverview;

    public PaymentReceiptPageViewModel(IPayments payments, ITimeService timeService, IAnalyticsService analyticsService,
        FailedAndTryAgainViewModel failedAndTryAgainViewModel) : base(analyticsService)
    {
        _payments = payments ?? throw new ArgumentNullException(nameof(payments));
        _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));

        FailedAndTryAgainViewModel = failedAndTryAgainViewModel;

        // The bool decides whether a TripCorrected event is raised for each trip after a
        // successful load.
        RetrievePaymentReceiptCommand = new Command<bool>(async isRefreshAfterCorrection =>
            await RetrievePaymentReceiptAsync(isRefreshAfterCorrection).ConfigureAwait(false));

        FailedAndTryAgainViewModel.Command = RetrievePaymentReceiptCommand;
        FailedAndTryAgainViewModel.CommandParameter = false;
    }

    public void Initialize(Guid xbot, String paymentId)
    {
        _xbot = xbot;
        _paymentId = paymentId;

        PaymentReceiptViewModel = null;
        // False means the first load raises no correction events.
        RetrievePaymentReceiptCommand.Execute(false);
    }

    private async Task RetrievePaymentReceiptAsync(bool isRefreshAfterCorrection)
    {
        // While loading, an empty receipt makes DisplayDetails true and the state shows Loading.
        PaymentReceiptViewModel = new PaymentReceiptViewModel(_timeService);
        PaymentReceiptCurrentState = LayoutState.Loading;

        try
        {
            var result = await _payments.RetrievePaymentReceiptAsync(_xbot, _paymentId).ConfigureAwait(false);

            // Passes the handlers that are subscribed to CopyToClipboard at this moment. Handlers
            // added later are not seen by this receipt.
            PaymentReceiptViewModel = new PaymentReceiptViewModel(_timeService, result, _paymentId, CopyToClipboard);
            PaymentReceiptCurrentState = LayoutState.None;

            if (isRefreshAfterCorrection)
            {
                // Trips holds groups of trip summaries, and SelectMany flattens them. Groups of 2
                // and 1 trips give three events.
                foreach (var tripSummaryViewModel in PaymentReceiptViewModel.Trips.SelectMany(trip => trip))
                {
                    TripCorrected?.Invoke(this, new CorrectedTripEventArgs
                        { TripSummaryViewModel = tripSummaryViewModel });
                }
            }
        }
        catch (Exception e)
        {
            // The receipt is cleared, so DisplayDetails, DisplayTrips and DisplayOverview become
            // false, and the Error state also turns DisplayPayments false.
            Crashes.TrackError(e);
            PaymentReceiptViewModel = null;
            PaymentReceiptCurrentState = LayoutState.Error;
        }
    }
}
