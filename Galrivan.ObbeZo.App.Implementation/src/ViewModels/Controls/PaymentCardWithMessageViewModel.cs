/*
 * Wraps a PaymentCardViewModel and a PaymentCardMessageViewModel and decides a single layout state
 * for the selected card, driven by events from ITransitAccounts. Each handler maps the current
 * selection (or null) into the card view model and then calls SetState. SetState picks the first
 * matching condition in a fixed priority order and pushes the result into both child view models
 * through the State and CustomState setters. _hasError is shared between the handlers: a failed
 * retrieval sets it and only a selection change clears it. StateChanged is raised at the end of
 * every SetState call.
 */
using System;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class PaymentCardWithMessageViewModel : BaseViewModel
{
    private readonly ITransitAccounts _transitAccounts;
    private readonly ITimeService _timeService;
    private readonly IPreferencesService _preferencesService;
    private PaymentCardCustomState _customState;
    private LayoutState _state;
    private bool _hasError;
    /// <summary>
    /// Reads through to the card view model, so its value changes only when MapTokenSummaryWithXtat
    /// runs. The handlers raise its notification by hand.
    /// </summary>
    public TokenSummaryWithXtat SelectedPaymentCard => PaymentCardViewModel.PaymentCard;
    public PaymentCardViewModel PaymentCardViewModel { get; private set; }
    public PaymentCardMessageViewModel PaymentCardMessageViewModel { get; private set; }

    public bool IsProvisional =>
        CustomState == PaymentCardCustomState.Provisional;

    public LayoutState State
    {
        get => _state;
        private set
        {
            SetProperty(ref _state, value);
            // Mirrors the layout state into the card, so its skeleton visibility follows the
            // loading state.
            if (PaymentCardViewModel != null)
            {
                PaymentCardViewModel.CurrentState = value;
            }
        }
    }

    public PaymentCardCustomState CustomState
    {
        get => _customState;
        private set
        {
            SetProperty(ref _customState, value);
            OnPropertyChanged(nameof(IsProvisional));

            // Children receive the enum name as a string, with None mapped to an empty string; for
            // example, Blocked becomes "Blocked".
            var customStateString = value == PaymentCardCustomState.None ? string.Empty : value.ToString();

            if (PaymentCardViewModel != null)
            {
                PaymentCardViewModel.CurrentCustomState = customStateString;
            }

            if (PaymentCardMessageViewModel != null)
            {
                PaymentCardMessageViewModel.PaymentCardState = customStateString;

                // The debt term and the provisional date are copied only for the states that use
                // them. SetState reaches these states only after it has checked that PaymentCard
                // is non-null.
                if (value == PaymentCardCustomState.Blocked)
                {
                    PaymentCardMessageViewModel.BadDebtExpiryTerm = PaymentCardViewModel?.PaymentCard.DebtPaymentTerm;
                }

                if (value == PaymentCardCustomState.Provisional)
                {
                    PaymentCardMessageViewModel.ProvisionalFinalTravelDate = PaymentCardViewModel?.PaymentCard.ProvisionalFinalTravelDate;
                }
            }
        }
    }

    public event EventHandler StateChanged;

    public PaymentCardWithMessageViewModel(
        ITransitAccounts transitAccounts,
        ITimeService timeService,
        PaymentCardViewModel paymentCardViewModel,
        PaymentCardMessageViewModel paymentCardMessageViewModel,
        IPreferencesService preferencesService)
    {
        _transitAccounts = transitAccounts;
        _timeService = timeService;
        _preferencesService = preferencesService;
        PaymentCardViewModel = paymentCardViewModel;
        PaymentCardMessageViewModel = paymentCardMessageViewModel;

        // Subscribes to the retrieval and selection events. The initial mapping and SetState below
        // reflect whatever card is already selected when this view model is created.
        _transitAccounts.RetrievingPaymentCards += TransitAccountsOnRetrievingPaymentCards;
        _transitAccounts.RetrievingPaymentCardsFailed += TransitAccountsOnRetrievingPaymentCardsFailed;
        _transitAccounts.SelectedPaymentCardChanged += TransitAccountsOnSelectedPaymentCardChanged;

        PaymentCardViewModel.MapTokenSummaryWithXtat(_transitAccounts.SelectedPaymentCard);
        SetState();
    }

    private void TransitAccountsOnSelectedPaymentCardChanged(object sender, EventArgs e)
    {
        PaymentCardViewModel.MapTokenSummaryWithXtat(_transitAccounts.SelectedPaymentCard);
        _hasError = false;
        SetState();

        OnPropertyChanged(nameof(SelectedPaymentCard));
    }

    private void TransitAccountsOnRetrievingPaymentCardsFailed(object sender, EventArgs e)
    {
        // Clears the card and sets the error flag. Later SetState calls that pass no state keep
        // returning Error until a new card is selected.
        PaymentCardViewModel.MapTokenSummaryWithXtat(null);
        _hasError = true;
        SetState(LayoutState.Error);

        OnPropertyChanged(nameof(SelectedPaymentCard));
    }

    private void TransitAccountsOnRetrievingPaymentCards(object sender, EventArgs e)
    {
        // Loading is checked before the error flag, so a new retrieval shows the skeleton even
        // after a failure.
        SetState(LayoutState.Loading);
    }

    public void SetHasHighlightedTrip(CroTrip trip)
    {
        PaymentCardMessageViewModel.HighlightedTrip = trip;
        SetState();
    }

    /// <summary>
    /// Conditions are checked top to bottom and the first match wins. Loading, error and empty come
    /// before any card rule because the later checks dereference PaymentCard. The arguments are
    /// used only when no card rule matches; for example, SetState(LayoutState.Custom,
    /// PaymentCardCustomState.HighlightTrip) on a card with no matching rule ends in that custom
    /// state.
    /// </summary>
    public void SetState(LayoutState state = LayoutState.None, PaymentCardCustomState customState = PaymentCardCustomState.None)
    {
        if (state == LayoutState.Loading)
        {
            State = LayoutState.Loading;
        }
        else if (_hasError || state == LayoutState.Error)
        {
            State = LayoutState.Error;
        }
        else if (PaymentCardViewModel.PaymentCard is null) // no trip card selected
        {
            State = LayoutState.Empty;
        }
        else if (DetermineWaitingForDebtSettlement())
        {
            State = LayoutState.Custom;
            CustomState = PaymentCardCustomState.WaitingForDebtSettlement;
        }
        else if (DetermineBlockedState() && !DetermineDebtTermExpiredState())
        {
            State = LayoutState.Custom;
            CustomState = PaymentCardCustomState.Blocked;
        }
        else if (DetermineBlockedState() && DetermineDebtTermExpiredState())
        {
            State = LayoutState.Custom;
            CustomState = PaymentCardCustomState.BlockedTermExpired;
        }
        else if (DetermineRetiredState())
        {
            State = LayoutState.Custom;
            CustomState = PaymentCardCustomState.Retired;
        }
        else if (PaymentCardViewModel.BalanceTooLow)
        {
            State = LayoutState.Custom;
            CustomState = PaymentCardCustomState.BalanceTooLow;
        }
        else if (PaymentCardMessageViewModel.HighlightedTrip is not null)
        {
            State = LayoutState.Custom;
            CustomState = PaymentCardCustomState.HighlightTrip;
        }
        else if (DetermineDebtSettledRecentlyState())
        {
            State = LayoutState.Custom;
            CustomState = PaymentCardCustomState.DebtSettledRecently;
        }
        else if (PaymentCardViewModel.PaymentCard.IsProvisional is not null && PaymentCardViewModel.PaymentCard.IsProvisional.Value)
        {
            State = LayoutState.Custom;
            CustomState = PaymentCardCustomState.Provisional;
        }
        else
        {
            State = state;
            CustomState = customState;
        }

        // Resets any leftover custom state, so the children stop showing a message from an earlier
        // Custom state.
        if (State != LayoutState.Custom)
        {
            CustomState = PaymentCardCustomState.None;
        }

        StateChanged?.Invoke(this, EventArgs.Empty);
    }

    private bool DetermineBlockedState()
    {
        return PaymentCardViewModel.PaymentCard.TokenOnDenyListForBadDebt is true;
    }

    private bool DetermineWaitingForDebtSettlement()
    {
        return (PaymentCardViewModel.PaymentCard.TokenOnDenyListForBadDebt is true) && PaymentCardViewModel.PaymentCard.Debt == 0;
    }

    private bool DetermineDebtTermExpiredState()
    {
        var debtExpiryTerm = PaymentCardViewModel.PaymentCard.DebtPaymentTerm;
        var now = _timeService.Now;
        // The term counts as expired only when it exists and lies strictly before the time
        // service's current time; a term equal to now is not expired.
        return debtExpiryTerm is not null && debtExpiryTerm < now;
    }

    private bool DetermineDebtSettledRecentlyState()
    {
        // Drops expired entries first, then looks up the card by Xbot. The found timestamp, or the
        // default value when the card is absent, is written to the message view model on every
        // call.
        _preferencesService.ClearExpiredDebtSettlements();
        var result = _preferencesService.DebtSettlements.TryGetValue(PaymentCardViewModel.PaymentCard.Xbot, out DateTimeOffset debtSettledTimestamp);
        PaymentCardMessageViewModel.DebtSettlementTimestamp = debtSettledTimestamp;
        return result;
    }

    private bool DetermineRetiredState()
    {
        // SelectedPaymentCard is the same object as PaymentCardViewModel.PaymentCard, which the
        // other checks use.
        return SelectedPaymentCard.Status is MediumStatus.Retired;
    }
}
