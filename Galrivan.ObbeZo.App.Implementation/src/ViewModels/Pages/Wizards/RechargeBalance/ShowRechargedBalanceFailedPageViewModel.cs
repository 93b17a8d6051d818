/*
 * Decides whether the balance went up even though the recharge was reported as failed. It
 * refreshes payment cards through ITransitAccounts, then reads the selected card's balance and
 * compares it with the PreviousBalance kept in preferences. SelectedPaymentCard passes straight
 * through to the transit accounts, and BusyWithRetrievingPaymentcard is a bindable flag for the
 * view.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.RechargeBalance;

public class ShowRechargedBalanceFailedPageViewModel : BasePageViewModel
{
    #region Fields

    private readonly PaymentCardWithMessageViewModel _paymentCardWithMessageViewModel;
    private readonly ITransitAccounts _transitAccounts;
    private readonly IPreferencesService _preferencesService;

    #endregion Fields

    #region Bindable properties

    /// <summary>
    /// Read from the transit accounts on every access, so it is never cached here.
    /// </summary>
    public TokenSummaryWithXtat SelectedPaymentCard => _transitAccounts.SelectedPaymentCard;

    private bool _busyWithRetrievingPaymentcard;
    public bool BusyWithRetrievingPaymentcard
    {
        get => _busyWithRetrievingPaymentcard;
        set => SetProperty(ref _busyWithRetrievingPaymentcard, value);
    }

    #endregion Bindable properties

    #region Constructors

    public ShowRechargedBalanceFailedPageViewModel(
        PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
        ITransitAccounts transitAccounts,
        IFeatureFlagService featureService,
        IAnalyticsService analyticsService,
        IPreferencesService preferencesService)
        : base(analyticsService)
    {
        // Every dependency is required, and a null one makes construction fail with
        // ArgumentNullException.
        _paymentCardWithMessageViewModel = paymentCardWithMessageViewModel ?? throw new ArgumentNullException(nameof(paymentCardWithMessageViewModel));
        _transitAccounts = transitAccounts ?? throw new ArgumentNullException(nameof(transitAccounts));
        _preferencesService = preferencesService ?? throw new ArgumentNullException(nameof(preferencesService));
    }

    #endregion Constructors

    public async Task<bool> IsBalanceRechargedAsync()
    {
        // The await makes sure retrieval has finished before the balance is read. After
        // ConfigureAwait(false) the remaining lines may resume on a pool thread, and they only
        // read values.
        await _transitAccounts.RetrievePaymentCardsAsync().ConfigureAwait(false);
        var selectedBalance = _paymentCardWithMessageViewModel?.SelectedPaymentCard.GetBalance();
        var previousBalance = _preferencesService.PreviousBalance;
        // True only for a strictly higher balance: a previous balance of 500 and a refreshed 1500
        // give true, while equal balances give false.
        return selectedBalance > previousBalance;
    }
}
