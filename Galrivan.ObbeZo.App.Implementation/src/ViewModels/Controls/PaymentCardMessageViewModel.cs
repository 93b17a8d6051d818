/*
 * Holds the message shown for a payment card: a state string, a highlighted trip and several
 * dates, from which it computes the trip highlight icon, title, body and accessibility text and
 * the three parts of the provisional-card expiry label. The constructor subscribes the instance to
 * its own PropertyChanged event, so a change to HighlightedTrip re-notifies the trip-highlight
 * properties. Time-based values ask ITimeService on every get. A balance-too-low tap goes through
 * InternalBalanceToLowCommand, which forwards to the caller's BalanceToLowCommand only when
 * CanExecuteCommand allows it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class PaymentCardMessageViewModel : BaseViewModel
{
    private readonly ITimeService _timeService;

    private readonly IFeatureFlagService _featureFlagService;

    /// <summary>
    /// Compared against the literal BalanceTooLow in CanExecuteCommand; any other value simply lets
    /// the command through.
    /// </summary>
    private string _paymentCardState;

    private CroTrip _highlightedTrip;

    private DateTimeOffset? _badDebtExpiryTerm;

    private DateTimeOffset? _provisionalFinalTravelDate;

    private DateTimeOffset? _debtSettlementTimestamp;

    public string PaymentCardState
    {
        get
        {
            return _paymentCardState;
        }
        set
        {
            SetProperty(ref _paymentCardState, value, null, "PaymentCardState");
        }
    }

    public CroTrip HighlightedTrip
    {
        get
        {
            return _highlightedTrip;
        }
        set
        {
            SetProperty(ref _highlightedTrip, value, null, "HighlightedTrip");
        }
    }

    public DateTimeOffset? BadDebtExpiryTerm
    {
        get
        {
            return _badDebtExpiryTerm;
        }
        set
        {
            SetProperty(ref _badDebtExpiryTerm, value, null, "BadDebtExpiryTerm");
        }
    }

    /// <summary>
    /// The expiry label parts depend on this date and on the current time, but they are re-notified
    /// only from this setter; time passing alone raises no notification.
    /// </summary>
    public DateTimeOffset? ProvisionalFinalTravelDate
    {
        get
        {
            return _provisionalFinalTravelDate;
        }
        set
        {
            SetProperty(ref _provisionalFinalTravelDate, value, null, "ProvisionalFinalTravelDate");
            OnPropertyChanged("ProvisionalPaymentCardLabel_Part1");
            OnPropertyChanged("ProvisionalPaymentCardLabel_Part2");
            OnPropertyChanged("ProvisionalPaymentCardLabel_Part3");
            OnPropertyChanged("ProvisionalPaymentCardAccessibilityLabel");
        }
    }

    public DateTimeOffset? DebtSettlementTimestamp
    {
        get
        {
            return _debtSettlementTimestamp;
        }
        set
        {
            SetProperty(ref _debtSettlementTimestamp, value, null, "DebtSettlementTimestamp");
        }
    }

    public string TripHighlightIcon
    {
        get
        {
            TripStatus? tripStatus = HighlightedTrip?.Trip?.Status;
            string result;
            // HasValue stops a null status, from a missing trip or a trip without status, from
            // matching even if CheckOut is the enum default. A CheckOut trip gets the check-in
            // icon; everything else, including no trip, gets the check-out icon.
            if (!(tripStatus.GetValueOrDefault() == TripStatus.CheckOut && tripStatus.HasValue))
            {
                result = "check_out_outline_medium.png";
            }
            else
            {
                result = "check_in_outline_medium.png";
            }

            return result;
        }
    }

    public string TripHighlightTitle
    {
        get
        {
            TripStatus? tripStatus = HighlightedTrip?.Trip?.Status;
            string result;
            // Same test as the icon: a CheckOut status yields the CheckedIn title, anything else
            // the CheckedOut title.
            if (!(tripStatus.GetValueOrDefault() == TripStatus.CheckOut && tripStatus.HasValue))
            {
                result = AppResources.TripsPage_CheckedOut;
            }
            else
            {
                result = AppResources.TripsPage_CheckedIn;
            }

            return result;
        }
    }

    /// <summary>
    /// TripHighlightBody is among the notifications raised when HighlightedTrip changes. The
    /// accessibility label still picks up the new body text, because it is recomputed when its own
    /// notification fires.
    /// </summary>
    public string TripHighlightBody => GetTripHighlightBody();

    public string TripHighlightAccessibilityLabel => string.Format(CultureInfo.CurrentCulture, AppResources.TripsPage_TripHighlightCheckInOutAccessibilityLabel, TripHighlightTitle, TripHighlightBody);

    private double? ProvisionalPaymenrCardExpiringInDays
    {
        get
        {
            // Lifted subtraction, so a null date gives null. E.g. a date 36 hours after Now gives
            // 1.5 days.
            TimeSpan? timeSpan = ProvisionalFinalTravelDate - _timeService.Now;
            if (timeSpan.HasValue)
            {
                return timeSpan.GetValueOrDefault().TotalDays;
            }

            return null;
        }
    }

    private bool IsProvisionalPaymentcardExpiring
    {
        get
        {
            double? provisionalPaymenrCardExpiringInDays = ProvisionalPaymenrCardExpiringInDays;
            if (provisionalPaymenrCardExpiringInDays.HasValue)
            {
                // Zero or negative days, meaning the date has been reached, switch the labels to
                // the Today texts: 1.5 does not, -0.2 does. A null date counts as not expiring.
                return provisionalPaymenrCardExpiringInDays.GetValueOrDefault() <= 0.0;
            }

            return false;
        }
    }

    public string ProvisionalPaymentCardLabel_Part1
    {
        get
        {
            if (!IsProvisionalPaymentcardExpiring)
            {
                return AppResources.ProvisionalPaymentCardLabel_Part1;
            }

            return AppResources.ProvisionalPaymentCardLabel_Today_Part1;
        }
    }

    public string ProvisionalPaymentCardLabel_Part2
    {
        get
        {
            if (!IsProvisionalPaymentcardExpiring)
            {
                // Passes the fractional day count unrounded; how it renders depends on the
                // resource format string.
                return string.Format(CultureInfo.CurrentCulture, AppResources.ProvisionalPaymentCardLabel_Part2, ProvisionalPaymenrCardExpiringInDays);
            }

            return AppResources.ProvisionalPaymentCardLabel_Today_Part2;
        }
    }

    public string ProvisionalPaymentCardLabel_Part3
    {
        get
        {
            if (!IsProvisionalPaymentcardExpiring)
            {
                return AppResources.ProvisionalPaymentCardLabel_Part3;
            }

            return AppResources.ProvisionalPaymentCardLabel_Today_Part3;
        }
    }

    public string ProvisionalPaymentCardAccessibilityLabel => string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", ProvisionalPaymentCardLabel_Part1, ProvisionalPaymentCardLabel_Part2, ProvisionalPaymentCardLabel_Part3);

    public bool CanExecuteCommand
    {
        get
        {
            // Every state except BalanceTooLow is allowed; that one depends on the
            // TopUpBalanceEnabled flag.
            if (PaymentCardState != "BalanceTooLow")
            {
                return true;
            }

            return _featureFlagService.IsEnabled(FeatureFlags.TopUpBalanceEnabled);
        }
    }

    public ICommand? InternalBalanceToLowCommand { get; private set; }

    public ICommand? BalanceToLowCommand { get; set; }

    /// <summary>
    /// Auto-properties without change notification, so a binding sees only the value present when
    /// it reads.
    /// </summary>
    public ICommand? BlockedInfoCommand { get; set; }

    public ICommand? BlockedActionCommand { get; set; }

    public PaymentCardMessageViewModel(ITimeService timeService, IFeatureFlagService featureFlagService)
    {
        _timeService = timeService;
        _featureFlagService = featureFlagService;
        // Hooks the private handler below to this instance's own notifications.
        base.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
        InternalBalanceToLowCommand = new Command(() =>
        {
            // Checked at execution time inside the action rather than as the Command's CanExecute,
            // so the command itself always reports executable.
            if (CanExecuteCommand)
            {
                BalanceToLowCommand?.Execute(null);
            }
        });
    }

    private string GetTripHighlightBody()
    {
        // Anything IsToday does not accept is labelled Yesterday. This format uses
        // InvariantCulture, while the other labels here use the current culture.
        DateTimeOffset? dateTimeOffset = HighlightedTrip?.Timestamp();
        string location = HighlightedTrip.Location();
        return string.Format(CultureInfo.InvariantCulture, AppResources.TripsPage_HighlightedTripBody, _timeService.IsToday(dateTimeOffset) ? AppResources.Today : AppResources.Yesterday, _timeService.GetTimeLabel(dateTimeOffset), location);
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The double negation is an equality test. Raising the four names re-enters this handler,
        // but none of them matches, so it stops there.
        if (!(e.PropertyName != "HighlightedTrip"))
        {
            OnPropertyChanged("TripHighlightIcon");
            OnPropertyChanged("TripHighlightTitle");
            OnPropertyChanged("TripHighlightBody");
            OnPropertyChanged("TripHighlightAccessibilityLabel");
        }
    }
}
