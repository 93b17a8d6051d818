/*
 * Drives the page listing the user's linked transit payment cards. It turns the transit-account
 * retrieval events into the page's LayoutState. On every state change of the card view it
 * re-raises change notifications for the many derived visibility flags and labels the view binds
 * to. One refresh command reloads the cards and then the notices, and the failure panel's
 * try-again button reuses it. Unbinding puts the card view in a custom unbinding state behind a
 * busy guard, then reloads the cards. Most Show* flags combine CanShowDetailsAndActions with the
 * selected medium's type and status, the card count and feature flags.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Options;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public class MyCardsPageViewModel : BasePageWithNoticesViewModel
{
    private readonly ITransitAccounts _transitAccounts;
    private readonly IPassengerAccounts _passengerAccounts;
    private readonly IFeatureFlagService _featureService;
    private readonly ITimeService _timeService;
    private readonly IOptions<BindTokenOptions> _bindTokenOptions;

    private bool _isRefreshing;
    private bool _busyWithUnbinding;
    private bool _showTechnicalUnbindError;
    private LayoutState _currentState;

    /// <summary>
    /// True only while the card view is in None, Empty or Custom and no unbind is running. The
    /// pattern's or-combinators bind inside the is-test, so the &amp;&amp; applies to the whole
    /// test. Any other card view state, such as Loading or Error, hides details and actions. The
    /// Custom unbinding state is excluded through _busyWithUnbinding.
    /// </summary>
    private bool CanShowDetailsAndActions
    {
        get
        {
            var state = PaymentCardWithMessageViewModel.State;
            return state is LayoutState.None or LayoutState.Empty or LayoutState.Custom && !_busyWithUnbinding;
        }
    }

    public string PaymentCardEmptyStateSubText
    {
        get
        {
            // When the OV-pas pilot flag is on, the empty-card hint explains adding an OV-pas
            // instead of the plain no-card text.
            return _featureService.GoogleOrAppleOvPasPilotEnabled()
                ? AppResources.AddPaymentCardExtraInfoOvPas
                : AppResources.MyCardsPageNoCardSubText;
        }
    }

    public ICommand RefreshPaymentCardsCommand { get; }
    public ICommand OpenNotificationsCommand { get; set; }
    public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }

    public MyCardsPageViewModel(NoticesViewModel noticesViewModel,
        PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
        PaymentCardChipSelectorViewModel paymentCardChipSelectorViewModel,
        FailedAndTryAgainViewModel failedAndTryAgainViewModel,
        ITransitAccounts transitAccounts,
        IPassengerAccounts passengerAccounts,
        IAnalyticsService analyticsService,
        IFeatureFlagService featureService,
        ITimeService timeService,
        IOptions<BindTokenOptions> bindTokenOptions
    ) : base(noticesViewModel, analyticsService)
    {
        _transitAccounts = transitAccounts;
        _passengerAccounts = passengerAccounts;
        _featureService = featureService;
        _timeService = timeService;
        _bindTokenOptions = bindTokenOptions;

        // These three events are the only source of Loading, Error and None apart from
        // IsRefreshing and its own resets.
        _transitAccounts.RetrievingPaymentCards += TransitAccountsRetrievingTransitAccounts;
        _transitAccounts.RetrievingPaymentCardsFailed += TransitAccountsOnRetrievingPaymentCardsFailed;
        _transitAccounts.RetrievedPaymentCards += TransitAccountsOnRetrievedPaymentCards;

        PaymentCardWithMessageViewModel = paymentCardWithMessageViewModel;
        // Nearly every derived property reads the card view's state or selected card, so its state
        // changes must be re-announced from here.
        PaymentCardWithMessageViewModel.StateChanged += PaymentCardWithMessageViewModel_OnStateChanged;
        PaymentCardChipSelectorViewModel = paymentCardChipSelectorViewModel;
        FailedAndTryAgainViewModel = failedAndTryAgainViewModel;

        RefreshPaymentCardsCommand = new Command(async () =>
        {
            try
            {
                // Notices are refreshed only when the card retrieval returns without throwing.
                await transitAccounts.RetrievePaymentCardsAsync().ConfigureAwait(false);

                //Refresh notices
                noticesViewModel.RefreshNoticesCommand.Execute(null);
            }
            finally
            {
                // Runs in finally so a failed retrieval still ends the pull-to-refresh indicator
                // and resets CurrentState through the IsRefreshing setter.
                IsRefreshing = false;
            }
        });

        // The failure panel's try-again action runs the same reload as pull-to-refresh.
        FailedAndTryAgainViewModel.Command = RefreshPaymentCardsCommand;
    }

    private void TransitAccountsOnRetrievedPaymentCards(object sender, EventArgs e)
    {
        CurrentState = LayoutState.None;
        // The card count may have changed, and HasPaymentCards has no backing field to raise it.
        OnPropertyChanged("HasPaymentCards");
    }

    private void TransitAccountsOnRetrievingPaymentCardsFailed(object sender, EventArgs e)
    {
        CurrentState = LayoutState.Error;
    }

    /// <summary>
    /// Re-raises every property whose getter depends on the card view's state or selected card, so
    /// the bindings re-read them. A new dependent property must be added to this list or the view
    /// will show stale values.
    /// </summary>
    private void PaymentCardWithMessageViewModel_OnStateChanged(object sender, EventArgs e)
    {
        OnPropertyChanged("CardIsRetired");
        OnPropertyChanged("MoreOptionsLabelText");
        OnPropertyChanged("QuickActionsMargin");
        OnPropertyChanged("ShowActionsPanel");
        OnPropertyChanged("ShowLoadBalanceButton");
        OnPropertyChanged("ShowAddCardButton");
        OnPropertyChanged("ShowReorderCardsButton");
        OnPropertyChanged("ShowUnbindButton");
        OnPropertyChanged("ShowEditButton");
        OnPropertyChanged("ShowPaymentsButton");
        OnPropertyChanged("ShowProductsOnCardButton");
        OnPropertyChanged("ShowOvPasDetails");
        OnPropertyChanged("ValidUntil");
        OnPropertyChanged("Balance");
        OnPropertyChanged("TraveledToday");
        OnPropertyChanged("CardNumber");
        OnPropertyChanged("SequenceNumber");
        OnPropertyChanged("BalanceAccessibilityLabel");
        OnPropertyChanged("TraveledTodayAccessibilityLabel");
        OnPropertyChanged("CardNumberAccessibilityLabel");
        OnPropertyChanged("SequenceNumberAccessibilityLabel");
        OnPropertyChanged("ValidUntilAccessibilityLabel");
        OnPropertyChanged("CurrentPaymentCardStateIsEmpty");
        OnPropertyChanged("ShowPaymentsInQuickActions");
        OnPropertyChanged("ShowChangeOrderInMoreOptions");
        OnPropertyChanged("ShowChangeOrderInHeader");
        OnPropertyChanged("ShowAddCardInHeader");
        OnPropertyChanged("ShowPaymentsInMoreOptions");

        OnPropertyChanged("HasPaymentCards");

        OnPropertyChanged("ShowDeletePersonalAccountDataInMoreOptions");
        OnPropertyChanged("ShowAddCardDetailsButton");
        OnPropertyChanged("ShowRetrieveCardDetailsButton");
        OnPropertyChanged("IsPersonalAccountDataTagged");

        OnPropertyChanged("ShowToNotificationsInQuickActions");
        OnPropertyChanged("ShowToNotificationsInMoreOptions");
        OnPropertyChanged("RetrieveCardDetailsAccessibilityLabel");
        OnPropertyChanged("ShowRefundInMoreOptions");
        OnPropertyChanged("ShowCancelOvPasButton");
    }

    private void TransitAccountsRetrievingTransitAccounts(object sender, EventArgs e)
    {
        CurrentState = LayoutState.Loading;
        // A new load clears any earlier unbind failure message, including one set by a failed
        // UnbindSelectedMediumAsync.
        ShowTechnicalUnbindError = false;
    }

    public bool HasPaymentCards => _transitAccounts.PaymentCards.Count > 0;
    public PaymentCardWithMessageViewModel PaymentCardWithMessageViewModel { get; }
    public PaymentCardChipSelectorViewModel PaymentCardChipSelectorViewModel { get; }

    public bool ShowTechnicalUnbindError
    {
        get => _showTechnicalUnbindError;
        set => SetProperty(ref _showTechnicalUnbindError, value);
    }

    public bool IsRefreshing
    {
        get => _isRefreshing;
        set
        {
            SetProperty(ref _isRefreshing, value);
            // Keeps the chip selector's loading indicator in step with the page refresh.
            PaymentCardChipSelectorViewModel.IsLoading = value;

            // Starting a refresh forces Loading. Ending one keeps Error so a failure set by the
            // failed-retrieval event is not hidden, and otherwise resets to None. For example, if
            // retrieval fails, the event sets Error, then the finally sets IsRefreshing to false,
            // and the state stays Error.
            var state = value
                ? LayoutState.Loading
                : CurrentState switch
                {
                    LayoutState.Error => CurrentState,
                    _ => LayoutState.None
                };

            CurrentState = state;
        }
    }

    public LayoutState CurrentState
    {
        get => _currentState;
        set
        {
            SetProperty(ref _currentState, value);

            // ShowOvPasDetails reads _currentState directly, so it must be re-announced on every
            // state change.
            OnPropertyChanged("ShowOvPasDetails");
        }
    }

    public string MoreOptionsLabelText
    {
        get
        {
            // A retired card gets the shorter options label, as it has fewer actions.
            if (!CardIsRetired)
                return AppResources.MyCardsPage_MoreOptions;
            return AppResources.MyCardsPage_Options;
        }
    }

    /// <summary>
    /// Only an OV-pas (EMV-CLT) medium with Inactive or Retired status (an ended one, as the card's message reads it)
    /// counts as retired. A null selection never does.
    /// </summary>
    public bool CardIsRetired =>
        _transitAccounts.SelectedPaymentCard is
        {
            MediumType: MediumType.PhysicalEmvClt or MediumType.DigitalEmvClt,
            Status: MediumStatus.Inactive or MediumStatus.Retired
        };

    public Thickness QuickActionsMargin
    {
        get
        {
            if (!CardIsRetired)
                return new Thickness(0);


            // A retired card gets a 12-unit top margin above the quick actions. Any other card
            // keeps zero margin.
            return new Thickness(0, 12, 0, 0);
        }
    }

    /// <summary>
    /// The actions are for the selected card, so an empty card view (no card) shows none of them.
    /// </summary>
    public bool ShowActionsPanel => CanShowDetailsAndActions && !CurrentPaymentCardStateIsEmpty;
    /// <summary>
    /// Unbind and edit depend only on the card view state and the unbind guard, so they stay
    /// available for retired cards.
    /// </summary>
    public bool ShowUnbindButton => CanShowDetailsAndActions;
    public bool ShowEditButton => CanShowDetailsAndActions;

    public bool ShowCancelOvPasButton
    {
        get
        {
            // Ending an OV-pas needs a non-retired OV-pas medium plus the EndOVpas feature flag.
            if (CardIsRetired || !CanShowDetailsAndActions)
            {
                return false;
            }

            return _transitAccounts.SelectedPaymentCard is { MediumType: MediumType.PhysicalEmvClt or MediumType.DigitalEmvClt }
                   && _featureService.IsEnabled(FeatureFlags.EndOVpasEnabled);
        }
    }

    public bool ShowPaymentsButton => CanShowDetailsAndActions;
    public bool ShowProductsOnCardButton => CanShowDetailsAndActions;

    public bool ShowLoadBalanceButton
    {
        get
        {
            if (!CanShowDetailsAndActions)
                return false;
            if (CardIsRetired)
                return false;
            // Top-up is offered only for an EMV-CLT medium. A null selection passes null to
            // IsEmvClt.
            if (!TokenHelper.IsEmvClt(PaymentCardWithMessageViewModel.SelectedPaymentCard?.MediumType))
                return false;
            return _featureService.IsEnabled(FeatureFlags.TopUpBalanceEnabled);
        }
    }

    /// <summary>
    /// Payments sits in the quick-action slot only when top-up isn't shown and the card isn't
    /// retired. In every other case where actions are allowed it moves to More options, so the two
    /// placements never both show. For example, a retired card or one with top-up enabled shows
    /// Payments in More options.
    /// </summary>
    public bool ShowPaymentsInQuickActions => CanShowDetailsAndActions && !ShowLoadBalanceButton && !CardIsRetired;
    public bool ShowPaymentsInMoreOptions => CanShowDetailsAndActions && !ShowPaymentsInQuickActions;

    public bool ShowRefundInMoreOptions
    {
        get
        {
            if (!CanShowDetailsAndActions)
                return false;
            // Unlike top-up, refund stays available for retired OV-pas cards.
            if (!TokenHelper.IsEmvClt(PaymentCardWithMessageViewModel.SelectedPaymentCard?.MediumType))
                return false;
            return _featureService.IsEnabled(FeatureFlags.WithdrawBalanceEnabled);
        }
    }

    public bool ShowChangeOrderInMoreOptions
    {
        get
        {
            // Reordering makes sense only with at least two cards.
            return CanShowDetailsAndActions && _transitAccounts.PaymentCards.Count > 1;
        }
    }

    public bool ShowChangeOrderInHeader => ShowChangeOrderInMoreOptions;

    public ICommand DeleteAccountDataCommand { get; set; }
    public ICommand RequestWithdrawCommand { get; set; }
    public ICommand ShowPaymentsCommand { get; set; }
    public ICommand ShowProductsCommand { get; set; }
    public ICommand LoadBalanceCommand { get; set; }
    public ICommand EditCommand { get; set; }
    public ICommand CancelOvPasCommand { get; set; }
    public ICommand UnbindPaymentCardCommand { get; set; }
    public ICommand AddCardCommand { get; set; }
    public ICommand OrderCardsCommand { get; set; }
    public ICommand AddCardDetailsCommand { get; set; }
    public ICommand RetrieveCardDetailsCommand { get; set; }

    public bool ShowToNotificationsInQuickActions
    {
        // When the account-age-discount flag is on, exactly one of the add/retrieve card-details
        // buttons is always true, so notifications take the quick-action slot only while that flag
        // is off.
        get { return !ShowAddCardDetailsButton && !ShowRetrieveCardDetailsButton; }
    }
    
    public bool ShowToNotificationsInMoreOptions
    {
        // Retired cards get no notifications entry in More options.
        get { return !ShowToNotificationsInQuickActions && !CardIsRetired; }
    }

    public bool IsPersonalAccountDataTagged
    {
        get
        {
            if (!_featureService.IsEnabled(FeatureFlags.AccountBasedAgeDiscountEnabled))
            {
                return false;
            }

            return PaymentCardWithMessageViewModel.SelectedPaymentCard?.PersonalAccountData?.IsTagged ?? false;
        }
    }

    public bool ShowAddCardDetailsButton
    {
        get
        {
            // When the flag is on, the button shows when no card is selected, when the card has no
            // personal account data, or when IsAvailable is false. In those last two cases !null
            // lifts to null and falls back to true.
            if (_featureService.IsEnabled(FeatureFlags.AccountBasedAgeDiscountEnabled))
            {
                var paymentCard = PaymentCardWithMessageViewModel.SelectedPaymentCard;

                if (paymentCard is null)
                {
                    return true;
                }
                
                var personalAccountData = paymentCard.PersonalAccountData;

                return !personalAccountData?.IsAvailable ?? true;
            }

            return false;
        }
    }

    public bool ShowRetrieveCardDetailsButton
    {
        get
        {
            if (_featureService.IsEnabled(FeatureFlags.AccountBasedAgeDiscountEnabled))
            {
                // This is the complement of ShowAddCardDetailsButton when a card with available
                // data is selected. A missing card or missing data gives false.
                return PaymentCardWithMessageViewModel.SelectedPaymentCard?.PersonalAccountData?.IsAvailable ?? false;
            }

            return false;
        }
    }

    public bool ShowDeletePersonalAccountDataInMoreOptions
    {
        get
        {
            // Deleting personal data is offered only for a retired card that still has available
            // data, and only under the account-age-discount flag.
            if (CardIsRetired && _featureService.IsEnabled(FeatureFlags.AccountBasedAgeDiscountEnabled))
            {
                var personalAccountData = PaymentCardWithMessageViewModel.SelectedPaymentCard?.PersonalAccountData;

                return personalAccountData?.IsAvailable ?? false;
            }
            
            return false;
        }
    }

    public bool ShowAddCardInHeader
    {
        get
        {
            // The header add button needs at least two cards and room below MaxLinkedCardsCount.
            // If that limit were 3, two cards would show it, while one card or three cards would
            // not.
            return CanShowDetailsAndActions && _transitAccounts.PaymentCards.Count > 1 &&
                   _transitAccounts.PaymentCards.Count < _bindTokenOptions.Value.MaxLinkedCardsCount;
        }
    }

    public bool ShowAddCardButton
    {
        get
        {
            // Unlike the header variant, this button also shows with zero or one card, as long as
            // the count is below MaxLinkedCardsCount.
            return CanShowDetailsAndActions && _transitAccounts.PaymentCards.Count <
                _bindTokenOptions.Value.MaxLinkedCardsCount;
        }
    }

    public bool ShowReorderCardsButton
    {
        get { return CanShowDetailsAndActions && _transitAccounts.PaymentCards.Count > 1; }
    }

    public bool ShowOvPasDetails
    {
        get
        {
            // Uses the page's own load state, not the card view's. A page-level Loading or Error
            // hides OV-pas details even if the card view would allow them.
            var state = _currentState;

            if (state is LayoutState.Loading or LayoutState.Error)
            {
                return false;
            }

            if (CanShowDetailsAndActions)
                return TokenHelper.IsEmvClt(PaymentCardWithMessageViewModel.SelectedPaymentCard?.MediumType);

            return false;
        }
    }

    public bool CurrentPaymentCardStateIsEmpty => PaymentCardWithMessageViewModel.State == LayoutState.Empty;

    public string Balance => PaymentCardWithMessageViewModel.SelectedPaymentCard.BalanceToPresentableCurrency();
    public string TraveledToday => PaymentCardWithMessageViewModel.SelectedPaymentCard.TraveledTodayToPresentableCurrency();
    public string CardNumber => PaymentCardWithMessageViewModel.SelectedPaymentCard?.CardNumber;
    public string SequenceNumber => PaymentCardWithMessageViewModel.SelectedPaymentCard?.CardSequenceNumber;
    public string ValidUntil => _timeService.GetDateTimeLabel(PaymentCardWithMessageViewModel.SelectedPaymentCard?.ExpirationDate, AppResources.DateFormatShort);

    /// <summary>
    /// A zero balance is spoken as the literal "€ 0" instead of the formatted Balance. With no
    /// selection, the lifted comparison is false, so Balance is used.
    /// </summary>
    public string BalanceAccessibilityLabel => string.Format(
        System.Globalization.CultureInfo.CurrentUICulture,
        AppResources.BalanceAccessibilityLabel,
        PaymentCardWithMessageViewModel.SelectedPaymentCard?.Balance == 0 ? "€ 0" : Balance);

    public string TraveledTodayAccessibilityLabel => string.Format(
        System.Globalization.CultureInfo.CurrentUICulture,
        AppResources.TraveledTodayAccessibilityLabel,
        PaymentCardWithMessageViewModel.SelectedPaymentCard?.TraveledToday == 0
            ? "€ 0"
            : TraveledToday);

    public string CardNumberAccessibilityLabel => string.Format(
        System.Globalization.CultureInfo.CurrentUICulture,
        AppResources.MyCardsPage_CardNumber_AccessibilityLabel,
        PaymentCardWithMessageViewModel.SelectedPaymentCard?.CardNumber);

    public string SequenceNumberAccessibilityLabel => string.Format(
        System.Globalization.CultureInfo.CurrentUICulture,
        AppResources.MyCardsPage_SequenceNumber_AccessibilityLabel,
        PaymentCardWithMessageViewModel.SelectedPaymentCard?.CardSequenceNumber);

    public string ValidUntilAccessibilityLabel => string.Format(
        System.Globalization.CultureInfo.CurrentUICulture,
        AppResources.MyCardsPage_ValidUntil_AccessibilityLabel,
        ValidUntil);

    /// <summary>
    /// Each static label joins the visible text, the button role and the activation hint for screen
    /// readers.
    /// </summary>
    public static string RechargeBalanceAccessibilityLabel =>
        $"{AppResources.MyCardsPage_RechargeBalance}, {AppResources.Accessibility_Button}. {AppResources.Accessibility_DoubleTapToActivate}";

    public static string ViewPaymentsAccessibilityLabel =>
        $"{AppResources.MyCardsPage_ViewPayments}, {AppResources.Accessibility_Button}. {AppResources.Accessibility_DoubleTapToActivate}";

    public static string ToNotificationsAccessibilityLabel =>
        $"{AppResources.MyCardsPage_ToNotifications}, {AppResources.Accessibility_Button}. {AppResources.Accessibility_DoubleTapToActivate}";

    public static string AddCardDetailsAccessibilityLabel =>
        $"{AppResources.MyCardsPage_AddCardDetailsButtonText}, {AppResources.Accessibility_Button}. {AppResources.Accessibility_DoubleTapToActivate}";

    /// <summary>
    /// Switches between two texts depending on whether the selected card's personal data is tagged.
    /// </summary>
    public string RetrieveCardDetailsAccessibilityLabel => CreateCardDetailsButtonAccessibilityLabel();

    public async Task UnbindSelectedMediumAsync()
    {
        // Guards against a second unbind starting while one is running.
        if (_busyWithUnbinding)
            return;

        _busyWithUnbinding = true;
        ShowTechnicalUnbindError = false;
        // The Custom state together with _busyWithUnbinding makes CanShowDetailsAndActions false,
        // which hides all actions during the call.
        PaymentCardWithMessageViewModel.SetState(LayoutState.Custom, PaymentCardCustomState.Unbinding);

        try
        {
            await _passengerAccounts.UnbindEmvPaymentCardAsync(PaymentCardWithMessageViewModel.SelectedPaymentCard.Xtat).ConfigureAwait(false);
            // Reloading raises the retrieval events, which set the page state again and clear
            // ShowTechnicalUnbindError.
            await _transitAccounts.RetrievePaymentCardsAsync().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
            _busyWithUnbinding = false;
            // On failure the card view returns to its normal state, so actions show again
            // alongside the error message.
            PaymentCardWithMessageViewModel.SetState(LayoutState.None, PaymentCardCustomState.None);
            ShowTechnicalUnbindError = true;
        }
        finally
        {
            // Cleared in finally so both success and failure re-enable unbinding.
            _busyWithUnbinding = false;
        }
    }

    private string CreateCardDetailsButtonAccessibilityLabel()
    {
        // Untagged data reads only the button text. Tagged data inserts the alert text before the
        // button role.
        if (!IsPersonalAccountDataTagged)
        {
            return string.Format(
                System.Globalization.CultureInfo.CurrentUICulture,
                "{0}, {1}. {2}",
                AppResources.MyCardsPage_RetrieveCardDetailsButtonText,
                AppResources.Accessibility_Button,
                AppResources.Accessibility_DoubleTapToActivate);
        }
        
        return string.Format(
            System.Globalization.CultureInfo.CurrentUICulture,
            "{0}, {1}, {2}. {3}",
            AppResources.MyCardsPage_RetrieveCardDetailsButtonText,
            AppResources.MyCardsPage_RetrieveCardDetailsButtonTextAlert,
            AppResources.Accessibility_Button,
            AppResources.Accessibility_DoubleTapToActivate);
    }
}
