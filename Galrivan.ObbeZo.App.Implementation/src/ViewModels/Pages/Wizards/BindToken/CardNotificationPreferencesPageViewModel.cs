/*
 * Lets the user choose which notification types to receive for the card being bound.
 * NavigatedToPage seeds a default set (bad debt on, the other three off), and
 * ProcessNotificationPreferences caches one entry per type in fields. The Enabled properties read
 * and write those entries in place, so every toggle mutates the same object that
 * UpdateTokenNotificationPreferencesAsync later sends for the card taken from the bind-token
 * context. Turning bad debt off requires confirmation in a dialog.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class CardNotificationPreferencesPageViewModel : BasePageViewModel
{
    private readonly INotifications _notifications;
    private readonly IFeatureFlagService _featureFlagService;
    private readonly IDialog _dialogs;
    private readonly IBindTokenContextService _bindTokenContextService;

    /// <summary>
    /// These point into the entries of _notificationPreferences.Preferences rather than holding
    /// copies, and are null when no entry of that type exists.
    /// </summary>
    private TokenNotificationTypePreference _checkInPreference;
    private TokenNotificationTypePreference _checkOutPreference;
    private TokenNotificationTypePreference _badDebtPreference;
    private TokenNotificationTypePreference _lowBalancePreference;

    /// <summary>
    /// Set for the whole update call and checked at its start, so a second tap while a request runs
    /// is ignored.
    /// </summary>
    private bool _busyWithUpdatingPreferences;
    private bool _updatingPreferencesSuccessful;
    private bool _showTechnicalError;
    private TokenNotificationPreferences _notificationPreferences;

    public ICommand ActionSaveNotificationPreferences { get; set; }
    public AsyncRelayCommand<bool> BadDebtCommand { get; set; }

    public string Title => string.Format(CultureInfo.CurrentUICulture, AppResources.Wizard_BindToken_NotificationPreferencesPage_Title, PaymentCardName);
    /// <summary>
    /// Falls back to the generic resource text when the card or its personalization is missing.
    /// </summary>
    private string PaymentCardName => PaymentCard?.Personalization?.Name ?? AppResources.PaymentCard;
    /// <summary>
    /// The bad-debt option shows only for non-EMV CLT media, and the low-balance option only for
    /// EMV CLT media with the flag on, so the two are never visible together.
    /// </summary>
    public bool BadDebtPreferenceVisible => !Implementation.Helpers.TokenHelper.IsEmvClt(PaymentCard.MediumType);
    public bool LowBalancePreferenceVisible => TokenHelper.IsEmvClt(PaymentCard.MediumType) && _featureFlagService.IsEnabled(FeatureFlags.OVpasLowBalanceNotificationEnabled);

    public bool BusyWithUpdatingPreferences
    {
        get => _busyWithUpdatingPreferences;
        set => SetProperty(ref _busyWithUpdatingPreferences, value);
    }

    public bool UpdatingPreferencesSuccessful
    {
        get => _updatingPreferencesSuccessful;
        set => SetProperty(ref _updatingPreferencesSuccessful, value);
    }

    public bool ShowTechnicalError
    {
        get => _showTechnicalError;
        set => SetProperty(ref _showTechnicalError, value);
    }

    public bool CheckInPreferenceEnabled
    {
        // Reads false when the entry is missing, but the setter writes without a check, so
        // ProcessNotificationPreferences must have found an entry first.
        get => _checkInPreference?.Enabled ?? false;
        set
        {
            _checkInPreference.Enabled = value;
            OnPropertyChanged(nameof(CheckInPreferenceEnabled));
            OnPropertyChanged(nameof(AccessibilityLabelCheckInPreference));
        }
    }

    public bool CheckOutPreferenceEnabled
    {
        get => _checkOutPreference?.Enabled ?? false;
        set
        {
            _checkOutPreference.Enabled = value;
            OnPropertyChanged(nameof(CheckOutPreferenceEnabled));
            OnPropertyChanged(nameof(AccessibilityLabelCheckOutPreference));
        }
    }

    public bool BadDebtPreferenceEnabled
    {
        get => _badDebtPreference?.Enabled ?? false;
        // Private, so the only way to change it is UpdateBadDebtPreference, which asks for
        // confirmation before disabling.
        private set
        {
            _badDebtPreference.Enabled = value;
            OnPropertyChanged(nameof(BadDebtPreferenceEnabled));
        }
    }

    public bool LowBalancePreferenceEnabled
    {
        get => _lowBalancePreference?.Enabled ?? false;

        set
        {
            _lowBalancePreference.Enabled = value;
            OnPropertyChanged(nameof(LowBalancePreferenceEnabled));
            OnPropertyChanged(nameof(AccessibilityLabelLowBalancePreference));
        }
    }

    /// <summary>
    /// This is the same instance the Enabled setters mutate, so it always reflects the current
    /// toggles.
    /// </summary>
    public TokenNotificationPreferences NotificationPreferences => _notificationPreferences;

    public TokenSummaryWithXtat PaymentCard => _bindTokenContextService.PaymentCard;

    /// <summary>
    /// Each label inserts the type's title into the shared checkbox format string.
    /// </summary>
    public static string AccessibilityLabelCheckInPreference =>
        UpdateAccessibilityLabelForPreference(AppResources.Wizard_BindToken_NotificationPreferencesPage_CheckInNotificationsTitle);

    public static string AccessibilityLabelCheckOutPreference =>
        UpdateAccessibilityLabelForPreference(AppResources.Wizard_BindToken_NotificationPreferencesPage_CheckOutNotificationsTitle);

    public static string AccessibilityLabelBadDebtPreference =>
        UpdateAccessibilityLabelForPreference(AppResources.Wizard_BindToken_NotificationPreferencesPage_BadDebtNotificationsTitle);

    public static string AccessibilityLabelLowBalancePreference =>
        UpdateAccessibilityLabelForPreference(AppResources.Wizard_BindToken_NotificationPreferencesPage_LowBalanceNotificationsTitle);

    public CardNotificationPreferencesPageViewModel(IAnalyticsService analyticsService, INotifications notifications, IFeatureFlagService featureFlagService, IDialog dialogs, IBindTokenContextService bindTokenContextService) : base(analyticsService)
    {
        _notifications = notifications;
        _featureFlagService = featureFlagService;
        _dialogs = dialogs;
        _bindTokenContextService = bindTokenContextService;
    }

    /// <summary>
    /// Every navigation resets the status flags and replaces any earlier choices with the defaults.
    /// </summary>
    public void NavigatedToPage()
    {
        BusyWithUpdatingPreferences = false;
        UpdatingPreferencesSuccessful = false;
        ShowTechnicalError = false;
        ProcessNotificationPreferences(new TokenNotificationPreferences()
        {
            Preferences =
            [
                new TokenNotificationTypePreference() { NotificationType = NotificationType.CheckIn }, 
                new TokenNotificationTypePreference() { NotificationType = NotificationType.CheckOut},
                new TokenNotificationTypePreference() { NotificationType = NotificationType.BadDebt, Enabled = true },
                new TokenNotificationTypePreference() { NotificationType = NotificationType.LowBalance }
            ]
        });
    }

    /// <summary>
    /// The flow is: skip if already busy, clear the error and success flags, then send the card's
    /// Xbot with the current preferences. On success it reprocesses the same object and reports
    /// success. Any exception is tracked and shown as a technical error, and the finally block
    /// always clears the busy flag.
    /// </summary>
    public async Task UpdateTokenNotificationPreferencesAsync()
    {
        if (BusyWithUpdatingPreferences)
        {
            return;
        }

        BusyWithUpdatingPreferences = true;
        ShowTechnicalError = false;
        UpdatingPreferencesSuccessful = false;

        try
        {
            var xbot = PaymentCard.Xbot;
            var preferences = NotificationPreferences;
            await _notifications.UpdateTokenNotificationPreferencesAsync(xbot, preferences);

            // Passing the same instance again re-finds the entries and raises notifications for
            // all four toggles.
            ProcessNotificationPreferences(_notificationPreferences);
            UpdatingPreferencesSuccessful = true;
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
            ShowTechnicalError = true;
        }
        finally
        {
            BusyWithUpdatingPreferences = false;
        }
    }

    private static string UpdateAccessibilityLabelForPreference(string type)
    {
        return string.Format(CultureInfo.CurrentUICulture, AppResources.NotificationPreferencesCheckbox_NotificationType, type);
    }

    /// <summary>
    /// Enabling happens directly. When bad debt is currently on, notifications are raised with the
    /// unchanged value first, so bound controls show the stored state while the dialog is open. A
    /// cancelled dialog leaves it enabled.
    /// </summary>
    public async Task UpdateBadDebtPreference()
    {
        if (BadDebtPreferenceEnabled)
        {
            OnPropertyChanged(nameof(BadDebtPreferenceEnabled));
            OnPropertyChanged(nameof(AccessibilityLabelBadDebtPreference));
            if (!await AskForConfirmationOnDisablingNotifications())
            {
                return;
            }
        }

        // Reached when enabling, or when disabling after confirmation, so the value flips once.
        BadDebtPreferenceEnabled = !BadDebtPreferenceEnabled;
    }

    /// <summary>
    /// Takes the first entry of each type, so later duplicates are ignored. A null Preferences list
    /// leaves all four fields null, and the getters then read false.
    /// </summary>
    private void ProcessNotificationPreferences(TokenNotificationPreferences notificationPreferences)
    {
        _notificationPreferences = notificationPreferences;

        _checkInPreference = _notificationPreferences.Preferences?.FirstOrDefault(p => p.NotificationType == NotificationType.CheckIn);
        _checkOutPreference = _notificationPreferences.Preferences?.FirstOrDefault(p => p.NotificationType == NotificationType.CheckOut);
        _badDebtPreference = _notificationPreferences.Preferences?.FirstOrDefault(p => p.NotificationType == NotificationType.BadDebt);
        _lowBalancePreference = _notificationPreferences.Preferences?.FirstOrDefault(p => p.NotificationType == NotificationType.LowBalance);

        OnPropertyChanged(nameof(CheckInPreferenceEnabled));
        OnPropertyChanged(nameof(CheckOutPreferenceEnabled));
        OnPropertyChanged(nameof(BadDebtPreferenceEnabled));
        OnPropertyChanged(nameof(LowBalancePreferenceEnabled));
    }

    /// <summary>
    /// Returns the dialog's result; UpdateBadDebtPreference disables bad debt only when this is
    /// true.
    /// </summary>
    public async Task<bool> AskForConfirmationOnDisablingNotifications()
    {
        return await _dialogs.ShowDialogAsync(
            AppResources.NotificationSettingsPage_BadDebtNotificationDialogTitle,
            AppResources.NotificationSettingsPage_BadDebtNotificationDialogMessage,
            AppResources.NotificationSettingsPage_BadDebtNotificationDialogOkText,
            AppResources.NotificationSettingsPage_BadDebtNotificationDialogCancelText);
    }
}
