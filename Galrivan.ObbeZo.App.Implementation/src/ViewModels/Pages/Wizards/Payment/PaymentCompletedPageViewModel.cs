/*
 * Shows the result of a completed payment and decides where the wizard goes next.
 * TransactionDetails is set by the caller and feeds the read-only display properties for date,
 * amount, token and payment method. NextButtonCommand branches on the transaction reason. A pass
 * purchase hands off to one of two continuation commands, and a debt settlement is recorded in
 * preferences. A recharge reloads the payment card and compares its balance with the one stored in
 * preferences to pick the success or failure page. The navigation commands are assigned from
 * outside and must be set before these flows run.
 */
using CommunityToolkit.Mvvm.Input;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;

public class PaymentCompletedPageViewModel : BasePageViewModel
{
    private readonly ITimeService _timeService;
    private readonly IPreferencesService _preferencesService;
    private readonly ITransitAccounts _transitAccounts;
    private string _transactionId;
    /// <summary>
    /// Guards the recharge flow so a second tap does nothing while the card is being fetched.
    /// </summary>
    private bool _busyWithRetrievingPaymentcard;

    public System.Windows.Input.ICommand NextButtonCommand { get; set; }
    public Command NavigateToShowNewBalancePageCommand { get; set; }
    public Command NavigateToShowNewBalanceFailedPageCommand { get; set; }
    public Command NavigateToSettleDebtCompletedExtraInformationCommand { get; set; }

    public System.Windows.Input.ICommand ContinueBuyPhysicalOvPas { get; set; }
    public System.Windows.Input.ICommand ContinueBuyDigitalOvPas { get; set; }


    public string TransactionId
    {
        get => _transactionId;
        set => SetProperty(ref _transactionId, value);
    }
    public PaymentCardViewModel PaymentCardViewModel { get; set; }

    public TransactionDetails TransactionDetails { get; set; }

    /// <summary>
    /// These properties read TransactionDetails without a null check. The token properties also
    /// dereference Token and Personalization.
    /// </summary>
    public string ReferenceId => TransactionDetails.InvoiceId;

    public string TransactionDate
    {
        get
        {
            // ToLocalTime can return null here, and then the bound text is null instead of a
            // formatted date.
            var dateValue = _timeService.ToLocalTime(TransactionDetails.TransactionDate);
            return dateValue?.ToString(AppResources.SettleDebtCompletedPage_TransactionDateFormat, System.Globalization.CultureInfo.CurrentUICulture);
        }
    }

    /// <summary>
    /// The amount is in cents, so 1250 shows as 12.50 with cents, while 1200 shows without cents
    /// because its fraction is zero.
    /// </summary>
    public string TransactionAmount => (string)Money.FromCents(TransactionDetails.Amount).Format(CentFormat.IncludeCentsOnNonZeroFractional);

    public TransactionPaymentMethod PaymentMethod => TransactionDetails.PaymentMethod;

    public string PaymentMethodBrand => TransactionDetails.PaymentMethodBrand;

    public MediumType TokenMediumType => TransactionDetails.Token.MediumType;

    public string TokenName => TransactionDetails.Token.Personalization.Name;
    /// <summary>
    /// A missing color or medium falls back to the default value of the enum.
    /// </summary>
    public PersonalizedColor TokenColor => TransactionDetails.Token.Personalization.Color.GetValueOrDefault();

    public PersonalizedType TokenPersonalizedType => TransactionDetails.Token.Personalization.Medium.GetValueOrDefault();

    public bool BusyWithRetrievingPaymentcard
    {
        get => _busyWithRetrievingPaymentcard;
        set => SetProperty(ref _busyWithRetrievingPaymentcard, value);
    }
    /// <summary>
    /// Re-evaluated whenever the card view model reports a state change, through the handler
    /// subscribed in the constructor.
    /// </summary>
    public bool ShowTechnicalError => PaymentCardViewModel.CurrentState == LayoutState.Error;


    public PaymentCompletedPageViewModel(
        PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
        ITimeService timeService,
        IAnalyticsService analyticsService,
        IPreferencesService preferencesService,
        ITransitAccounts transitAccounts)
            : base(analyticsService)
    {
        _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));
        _preferencesService = preferencesService ?? throw new ArgumentNullException(nameof(preferencesService));
        _transitAccounts = transitAccounts;
        paymentCardWithMessageViewModel.StateChanged += PaymentCardWithMessageViewModel_OnStateChanged;
        PaymentCardViewModel = paymentCardWithMessageViewModel.PaymentCardViewModel;

        NextButtonCommand = new AsyncRelayCommand(async () =>
        {
            // A null TransactionDetails, or a reason not listed below, matches no case and does
            // nothing.
            switch (TransactionDetails?.Reason)
            {
                // The physical case comes first, and the next case takes any other non-null pass
                // type. A BuyOvPas with a null pass type therefore matches neither case.
                case TransactionReason.BuyOvPas when TransactionDetails.BuyOvPasType is BuyOvPasType.Physical:
                    ContinueBuyPhysicalOvPas?.Execute(null);
                    break;

                case TransactionReason.BuyOvPas when TransactionDetails.BuyOvPasType is not null and not BuyOvPasType.Physical:
                    // OrderId must be a GUID string, because Guid.Parse throws on anything else.
                    ContinueBuyDigitalOvPas?.Execute(Guid.Parse(TransactionDetails.OrderId, System.Globalization.CultureInfo.InvariantCulture));
                    break;

                case TransactionReason.SettleDebt:
                    ContinueSettleDebtFlow();
                    break;

                case TransactionReason.RechargeBalance:
                    await ContinueRechargeBalanceFlowAsync();
                    break;
            }
        });
    }

    private void ContinueSettleDebtFlow()
    {
        // Records the settlement for the token's Xbot with the current time, then navigates.
        _preferencesService.AddDebtSettlement(TransactionDetails.Token.Xbot, _timeService.Now);
        NavigateToSettleDebtCompletedExtraInformationCommand.Execute(null);
    }

    private async Task ContinueRechargeBalanceFlowAsync()
    {
        try
        {
            // A second tap while the card is loading returns at once.
            if (BusyWithRetrievingPaymentcard)
            {
                return;
            }
            BusyWithRetrievingPaymentcard = true;

            var pendingPaymentcardResult = await _transitAccounts.RetrievePaymentCardWithoutEventsAsync().ConfigureAwait(false);

            // A null result is handled like a failed recharge.
            if (pendingPaymentcardResult is null)
            {
                NavigateToShowNewBalanceFailedPageCommand.Execute(null);
                return;
            }

            var newBalance = pendingPaymentcardResult.GetBalance();
            // With no stored previous balance the comparison is made against zero, so a new
            // balance of zero also counts as failed.
            var oldBalance = _preferencesService.PreviousBalance ?? Money.Zero;
            // An unchanged balance is treated as failure. For example, an old balance of 500 cents
            // and a new one of 500 goes to the failure page, while a new balance of 1500 goes to
            // the success page.
            if (newBalance == oldBalance)
            {
                NavigateToShowNewBalanceFailedPageCommand.Execute(null);
                return;
            }

            // The new balance is passed in cents as a decimal, for example 1500, not in currency
            // units.
            NavigateToShowNewBalancePageCommand.Execute((decimal)newBalance.AmountInCents);
        }
        catch (Exception)
        {
            // Any exception thrown while fetching the card or reading its balance also leads to
            // the failure page.
            NavigateToShowNewBalanceFailedPageCommand.Execute(null);
        }
        finally
        {
            // Cleared on every exit so a later tap can start the flow again.
            BusyWithRetrievingPaymentcard = false;
        }
    }


    private void PaymentCardWithMessageViewModel_OnStateChanged(object sender, EventArgs e)
    {
        OnPropertyChanged(nameof(ShowTechnicalError));
    }
}
