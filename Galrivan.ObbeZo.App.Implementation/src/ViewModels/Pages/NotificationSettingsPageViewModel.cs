/*
 * Backs the notification settings page. It reads whether the OS allows push notifications, loads
 * the user's notification preferences per notification type and per token, and saves each change
 * the user makes. The view model subscribes to its own PropertyChanged, so a binding that sets a
 * type switch or the generic switch runs the matching update method, while per-token checkboxes
 * arrive through commands that carry a token Guid. Each type or token update edits the shared
 * _notificationPreferences copy and sends it whole through INotifications; the filtered server
 * reply then replaces it and rebuilds every switch and list. The retrieving, saving, loading and
 * confirmation flags stop those rebuilds and code-made reverts from being treated as user changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages
{
    public class NotificationSettingsPageViewModel : BasePageViewModel
    {
        private readonly INotifications _notifications;
        private readonly IPushNotificationPermissionReaderService _pushNotificationPermissionReaderService;
        private readonly IPushNotificationPermissionService _pushNotificationPermissionService;
        private readonly IDeviceInfoService _deviceInfoService;
        private readonly IFeatureFlagService _featureFlagService;
        private readonly IDialog _dialogs;

        /// <summary>
        /// Working copy of the preferences with retired tokens removed. Type updates change Enabled
        /// on its entries in place, and the whole object is sent on save. It is replaced after each
        /// successful retrieve or save.
        /// </summary>
        private NotificationPreferencesWithTokenDetails _notificationPreferences;
        /// <summary>
        /// One-shot flag, set just before UpdateGenericNotificationEnabledAsync reverts
        /// NotificationEnabled. The PropertyChanged handler swallows that single revert instead of
        /// starting the dialog flow again.
        /// </summary>
        private bool _skipNotificationEnabledPropertyChanged;

        /// <summary>
        /// Set after the user is sent to OS settings or grants the iOS prompt.
        /// UpdateNotificationDeviceRegistration acts only while it is true and then clears it, so
        /// registration runs once per trip.
        /// </summary>
        private bool _notificationSettingsOpened;

        private LayoutState _notificationEnabledState;
        private LayoutState _notificationSettingState;

        /// <summary>
        /// Tells a save failure apart from a retrieve failure while NotificationSettingState is
        /// Error.
        /// </summary>
        private bool _notificationPreferencesSaveError;

        private bool _retrievingNotificationPreferences;
        private bool _savingNotificationPreferences;


        private bool _notificationEnabled;

        private bool _checkInNotificationEnabled;
        private IList<NotificationSettingCheckboxViewModel> _checkInNotificationPerToken;

        private bool _checkOutNotificationEnabled;
        private IList<NotificationSettingCheckboxViewModel> _checkOutNotificationPerToken;

        private bool _badDebtNotificationEnabled;
        private IList<NotificationSettingCheckboxViewModel> _badDebtNotificationPerToken;

        private bool _lowBalanceNotificationEnabled;
        private IList<NotificationSettingCheckboxViewModel> _lowBalanceNotificationPerToken;

        public Command RetrieveNotificationPreferencesCommand { get; }

        public Command TokenCheckInCheckChangedCommand { get; }
        public Command TokenCheckOutCheckChangedCommand { get; }
        public Command TokenBadDebtCheckChangedCommand { get; }
        public Command TokenLowBalanceCheckChangedCommand { get; }

        public Command AddPaymentCardCommand { get; set; }
        public Command ToggleGenericNotificationSwitchCommand { get; set; }

        public bool NotificationSettingsOpened {
            get => _notificationSettingsOpened;
            set => SetProperty(ref _notificationSettingsOpened, value);
        }

        /// <summary>
        /// The visibility properties below read IsNotLoading and have no setters of their own, so
        /// this setter re-raises them.
        /// </summary>
        public LayoutState NotificationEnabledState {
            get => _notificationEnabledState;
            set {
                SetProperty(ref _notificationEnabledState, value);

                OnPropertyChanged(nameof(NoTokensInfoMessageVisible));
                OnPropertyChanged(nameof(NotificationExplainerVisible));
                OnPropertyChanged(nameof(NotificationTypeSettingsPerTokenVisible));
            }
        }

        public LayoutState NotificationSettingState {
            get => _notificationSettingState;
            set {
                SetProperty(ref _notificationSettingState, value);

                // Both error properties depend on this state and on
                // NotificationPreferencesSaveError, so each of those two setters re-raises them.
                OnPropertyChanged(nameof(NotificationSettingsRetrieveError));
                OnPropertyChanged(nameof(NotificationSettingsSaveError));

                OnPropertyChanged(nameof(NoTokensInfoMessageVisible));
                OnPropertyChanged(nameof(NotificationExplainerVisible));
                OnPropertyChanged(nameof(NotificationTypeSettingsPerTokenVisible));
                OnPropertyChanged(nameof(BadDebtPreferencesVisible));
                OnPropertyChanged(nameof(LowBalancePreferencesVisible));
            }
        }

        public bool NotificationPreferencesSaveError {
            get => _notificationPreferencesSaveError;
            private set {
                SetProperty(ref _notificationPreferencesSaveError, value);
                OnPropertyChanged(nameof(NotificationSettingsRetrieveError));
                OnPropertyChanged(nameof(NotificationSettingsSaveError));
            }
        }

        public bool RetrievingNotificationPreferences {
            get => _retrievingNotificationPreferences;
            private set => SetProperty(ref _retrievingNotificationPreferences, value);
        }

        public bool SavingNotificationPreferences {
            get => _savingNotificationPreferences;
            private set => SetProperty(ref _savingNotificationPreferences, value);
        }

        /// <summary>
        /// Token presence is judged from the check-in list, which is not filtered by medium type,
        /// so it covers every non-retired token listed in the check-in preference.
        /// </summary>
        public bool NoTokensInfoMessageVisible => IsNotLoading && NotificationSettingState != LayoutState.Error && NotificationEnabled && !CheckInNotificationPerToken.Any();
        public bool NotificationExplainerVisible => IsNotLoading && !NotificationEnabled;
        public bool NotificationTypeSettingsPerTokenVisible => IsNotLoading && NotificationEnabled && CheckInNotificationPerToken.Any();

        //Mifare DESFire Bad Debt does not apply as it will be moved to Transit bad debt
        public bool BadDebtPreferencesVisible => _notificationPreferences?.TokenDetails?.Any(x => !TokenHelper.IsEmvClt(x.MediumType)) ?? false;

        public bool LowBalancePreferencesVisible {
            get {
                if (_featureFlagService.IsEnabled(FeatureFlags.OVpasLowBalanceNotificationEnabled))
                    return _notificationPreferences?.TokenDetails?.Any(x => TokenHelper.IsEmvClt(x.MediumType)) ?? false;
                return false;
            }
        }

        /// <summary>
        /// Loading in either section hides the content and makes
        /// NotEligibleForNotificationTypeUpdate true.
        /// </summary>
        public bool IsNotLoading => NotificationSettingState != LayoutState.Loading && NotificationEnabledState != LayoutState.Loading;
        /// <summary>
        /// Example: with state Error and NotificationPreferencesSaveError true, only the save error
        /// shows. With the flag false, only the retrieve error shows. Any other state shows
        /// neither.
        /// </summary>
        public bool NotificationSettingsRetrieveError => !NotificationPreferencesSaveError && NotificationSettingState == LayoutState.Error;
        public bool NotificationSettingsSaveError => NotificationPreferencesSaveError && NotificationSettingState == LayoutState.Error;
        public string NotificationSettingsAccessibilityLabel => NotificationEnabled ? AppResources.NotificationSettingsPage_Accessibility_ReceiveNotifications_On : AppResources.NotificationSettingsPage_Accessibility_ReceiveNotifications_Off;

        /// <summary>
        /// True while a disable-confirmation dialog is open. Type and token updates return early
        /// meanwhile, which also blocks the re-entrant calls caused by setting a value back to true
        /// before asking.
        /// </summary>
        private bool WaitingForConfirmation { get; set; } = false;

        /// <summary>
        /// Holds what the OS permission reader reported, except for the brief moment between a user
        /// toggle and its revert in UpdateGenericNotificationEnabledAsync.
        /// </summary>
        public bool NotificationEnabled {
            get => _notificationEnabled;
            set {
                SetProperty(ref _notificationEnabled, value);

                OnPropertyChanged(nameof(NoTokensInfoMessageVisible));
                OnPropertyChanged(nameof(NotificationExplainerVisible));
                OnPropertyChanged(nameof(NotificationTypeSettingsPerTokenVisible));
                OnPropertyChanged(nameof(NotificationSettingsAccessibilityLabel));
            }
        }

        public bool CheckInNotificationEnabled {
            get => _checkInNotificationEnabled;
            set => SetProperty(ref _checkInNotificationEnabled, value);
        }

        /// <summary>
        /// The no-tokens message and the per-token section depend on this list, so its setter
        /// re-raises them.
        /// </summary>
        public IList<NotificationSettingCheckboxViewModel> CheckInNotificationPerToken {
            get => _checkInNotificationPerToken;
            private set {
                SetProperty(ref _checkInNotificationPerToken, value);
                OnPropertyChanged(nameof(NoTokensInfoMessageVisible));
                OnPropertyChanged(nameof(NotificationTypeSettingsPerTokenVisible));
            }
        }

        public bool CheckOutNotificationEnabled {
            get => _checkOutNotificationEnabled;
            set => SetProperty(ref _checkOutNotificationEnabled, value);
        }

        public IList<NotificationSettingCheckboxViewModel> CheckOutNotificationPerToken {
            get => _checkOutNotificationPerToken;
            private set => SetProperty(ref _checkOutNotificationPerToken, value);
        }

        public bool BadDebtNotificationEnabled {
            get => _badDebtNotificationEnabled;
            set => SetProperty(ref _badDebtNotificationEnabled, value);
        }

        public IList<NotificationSettingCheckboxViewModel> BadDebtNotificationPerToken {
            get => _badDebtNotificationPerToken;
            private set => SetProperty(ref _badDebtNotificationPerToken, value);
        }

        public bool LowBalanceNotificationEnabled {
            get => _lowBalanceNotificationEnabled;
            set => SetProperty(ref _lowBalanceNotificationEnabled, value);
        }

        public IList<NotificationSettingCheckboxViewModel> LowBalanceNotificationPerToken {
            get => _lowBalanceNotificationPerToken;
            private set => SetProperty(ref _lowBalanceNotificationPerToken, value);
        }

        public NotificationSettingsPageViewModel(INotifications notifications, IPushNotificationPermissionReaderService pushNotificationPermissionReaderService, IPushNotificationPermissionService pushNotificationPermissionService, IAnalyticsService analyticsService, IDeviceInfoService deviceInfoService, IFeatureFlagService featureFlagService, IDialog dialogs)
            : base(analyticsService)
        {
            _notifications = notifications ?? throw new ArgumentNullException(nameof(notifications));
            _pushNotificationPermissionReaderService = pushNotificationPermissionReaderService ?? throw new ArgumentNullException(nameof(pushNotificationPermissionReaderService));
            _pushNotificationPermissionService = pushNotificationPermissionService ?? throw new ArgumentNullException(nameof(pushNotificationPermissionService));
            _deviceInfoService = deviceInfoService ?? throw new ArgumentNullException(nameof(deviceInfoService));
            _featureFlagService = featureFlagService ?? throw new ArgumentNullException(nameof(featureFlagService));
            _dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
        
            
            // Self-subscription turns bound property sets into saves.
            // NotificationsSettingsPageViewModel_PropertyChanged dispatches each type switch and
            // the generic switch.
            PropertyChanged += NotificationSettingsPageViewModel_PropertyChanged;

            // Starting in Loading makes IsNotLoading false, so the update methods ignore property
            // sets made before the first load finishes.
            NotificationEnabledState = LayoutState.Loading;
            
            // Command.Execute does not await this lambda, so callers such as
            // LoadNotificationStateAsync return before the retrieve ends.
            RetrieveNotificationPreferencesCommand = new Command(async () => await RetrieveNotificationPreferencesAsync().ConfigureAwait(false));

            // The command parameter must be a boxed Guid of the token; the cast fails for anything
            // else.
            TokenCheckInCheckChangedCommand = new Command(async (object id) => await UpdateCheckInNotificationForTokenAsync((Guid) id).ConfigureAwait(false));
            TokenCheckOutCheckChangedCommand = new Command(async (object id) => await UpdateCheckOutNotificationForTokenAsync((Guid) id).ConfigureAwait(false));
            TokenBadDebtCheckChangedCommand = new Command(async (object id) => await UpdateBadDebtNotificationForTokenAsync((Guid) id).ConfigureAwait(false));
            TokenLowBalanceCheckChangedCommand = new Command(async (object id) => await UpdateLowBalanceNotificationForTokenAsync((Guid) id).ConfigureAwait(false));

            ToggleGenericNotificationSwitchCommand = new Command(ToggleGenericNotificationSwitch);
        }

        public async Task NavigatedToPage()
        {
            // Loading must be set first so the empty-preference pass below is not taken as user
            // changes.
            NotificationEnabledState = LayoutState.Loading;
            NotificationSettingState = LayoutState.Empty;

            // The empty object turns every type switch off and every token list empty until real
            // preferences arrive.
            ProcessNotificationPreferences(new NotificationPreferencesWithTokenDetails());

            // LoadNotificationStateAsync only starts the retrieve, so the registration step below
            // can run while preferences are still loading.
            await LoadNotificationStateAsync();
            await UpdateNotificationDeviceRegistration();
        }

        /// <summary>
        /// This is async void because it is an event handler. The skip check runs synchronously
        /// inside the setter that raised the event, before any await, which lets the one-shot flag
        /// match exactly one change.
        /// </summary>
        public async void NotificationSettingsPageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName) {
                case nameof(NotificationEnabled):
                    if (_skipNotificationEnabledPropertyChanged)
                    {
                        _skipNotificationEnabledPropertyChanged = false;
                        break;
                    }
                    await UpdateGenericNotificationEnabledAsync();
                    break;
                case nameof(CheckInNotificationEnabled):
                    await UpdateCheckInNotificationAsync();
                    break;
                case nameof(CheckOutNotificationEnabled):
                    await UpdateCheckOutNotificationAsync();
                    break;
                case nameof(BadDebtNotificationEnabled):
                    await UpdateBadDebtNotificationAsync();
                    break;
                case nameof(LowBalanceNotificationEnabled):
                    await UpdateLowBalanceNotificationAsync();
                    break;
            }
        }

        /// <summary>
        /// Reads the OS permission into NotificationEnabled while NotificationEnabledState is
        /// Loading, so the handler's call into UpdateGenericNotificationEnabledAsync returns at
        /// once instead of prompting. The finally ends Loading even if the read throws, in which
        /// case the exception reaches the caller. Preferences are fetched only when notifications
        /// are on.
        /// </summary>
        private async Task LoadNotificationStateAsync()
        {
            NotificationEnabledState = LayoutState.Loading;

            try
            {
                NotificationEnabled = await _pushNotificationPermissionReaderService.RetrievePermissionEnabledAsync();
            }
            finally
            {
                NotificationEnabledState = LayoutState.None;
            }

            if (NotificationEnabled)
                RetrieveNotificationPreferencesCommand.Execute(null);
        }

        /// <summary>
        /// Acts only after a trip to OS settings or a granted iOS prompt. It registers or
        /// deregisters to match NotificationEnabled, records failures without rethrowing, and
        /// clears the trip flag in every case.
        /// </summary>
        private async Task UpdateNotificationDeviceRegistration()
        {
            if (NotificationSettingsOpened)
            {
                try
                {
                    if (NotificationEnabled)
                        await _notifications.RegisterDeviceAsync();
                    else
                        await _notifications.DeregisterDeviceAsync();
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                }
                finally
                {
                    NotificationSettingsOpened = false;
                }
            }
        }

        /// <summary>
        /// Runs after the user flips the switch. The switch is put back at once because the real
        /// permission lives in the OS, and a dialog offers to open settings. Example: the switch is
        /// off and the user taps it, so the binding sets true. The enable texts are chosen, the
        /// switch is reset to false, and on iOS the permission prompt is tried first.
        /// </summary>
        public async Task UpdateGenericNotificationEnabledAsync()
        {
            // Sets made by LoadNotificationStateAsync arrive here while Loading and must not start
            // a prompt.
            if (NotificationEnabledState == LayoutState.Loading)
                return;

            var title = AppResources.NotificationSettingsPage_EnableQuestionTitle;
            var body = AppResources.NotificationSettingsPage_EnableQuestionBody;

            if (!NotificationEnabled)
            {
                title = AppResources.NotificationSettingsPage_DisableQuestionTitle;
                body = AppResources.NotificationSettingsPage_DisableQuestionBody;
            }

            // The flag must be set before the revert, since the handler runs synchronously inside
            // the setter.
            _skipNotificationEnabledPropertyChanged = true;
            NotificationEnabled = !NotificationEnabled;

            // When enabling on iOS, a granted permission prompt re-reads the state, registers the
            // device and ends the flow with no settings dialog. A failure, a disable or any other
            // platform falls through to the dialog.
            var permissionRequestAutomaticallyAllowed = !NotificationEnabled && await AskForNotificationPermissionsOnIos();
            if (permissionRequestAutomaticallyAllowed)
            {
                await LoadNotificationStateAsync();
                // Marks the trip so the call below registers or deregisters to match the
                // permission just re-read.
                NotificationSettingsOpened = true;
                await UpdateNotificationDeviceRegistration();
                return;
            }

            // Choosing Settings opens the OS settings; cancelling leaves the reverted switch as it
            // is.
            var navigateToSettings = await _dialogs.ShowDialogAsync(title, body, AppResources.Settings, AppResources.Cancel);
            if (navigateToSettings)
                await GoToNotificationSettings();
        }

        /// <summary>
        /// Flipping the property runs the same handler path, so this command gets the same
        /// revert-and-ask flow as a bound toggle.
        /// </summary>
        private void ToggleGenericNotificationSwitch()
        {
            NotificationEnabled = !NotificationEnabled;
        }

        public async Task UpdateCheckInNotificationAsync()
        {
            // Passes the value the binding already wrote, plus a setter used to put the switch
            // back.
            await UpdateNotificationTypeEnabledAsync(NotificationType.Checkin, CheckInNotificationEnabled, value => CheckInNotificationEnabled = value);
        }

        public async Task UpdateCheckOutNotificationAsync()
        {
            await UpdateNotificationTypeEnabledAsync(NotificationType.Checkout, CheckOutNotificationEnabled, value => CheckOutNotificationEnabled = value);
        }

        public async Task UpdateBadDebtNotificationAsync()
        {
            // Only bad debt asks for confirmation before turning off.
            await UpdateNotificationTypeEnabledAsync(NotificationType.BadDebt, BadDebtNotificationEnabled, value => BadDebtNotificationEnabled = value, true);
        }

        public async Task UpdateLowBalanceNotificationAsync()
        {
            await UpdateNotificationTypeEnabledAsync(NotificationType.LowBalance, LowBalanceNotificationEnabled, value => LowBalanceNotificationEnabled = value);
        }

        /// <summary>
        /// newValue is the value the binding already wrote, and setValue writes the switch. The
        /// method returns without saving while a retrieve, save, load or open dialog is in
        /// progress. This is how rebuilds from ProcessNotificationPreferences and the setValue
        /// calls here avoid re-entering.
        /// </summary>
        public async Task UpdateNotificationTypeEnabledAsync(NotificationType notificationType, bool newValue, Action<bool> setValue, bool askForConfirmation = false)
        {
            if (NotEligibleForNotificationTypeUpdate())
                return;

            if (!newValue && askForConfirmation)
            {
                // Setting the switch back to true raises PropertyChanged and re-enters this
                // method. That call returns at the guard only because this flag is already true,
                // so it has to be set first.
                WaitingForConfirmation = true;

                setValue?.Invoke(true);
                
                var notificationDisabled = await AskForConfirmationOnDisablingNotifications();
                
                // Cancelled: the switch stays on and nothing is saved.
                if (!notificationDisabled)
                {
                    WaitingForConfirmation = false;
                    return;
                }

                setValue?.Invoke(false);
                
                WaitingForConfirmation = false;
            }
            
            // SingleOrDefault throws if two preferences share this type. A type the server did not
            // return is skipped without saving.
            var notificationTypePreference = _notificationPreferences.Preferences?.SingleOrDefault(preference => preference.NotificationType == notificationType);
            if (notificationTypePreference == null)
                return;

            //We model bind when setting newValue so if we don't store before it will get override
            var currentValue = notificationTypePreference.Enabled;
            try
            {

                // No save happens when the stored value already matches.
                // SaveNotificationPreferencesAsync may also return without sending if a retrieve
                // or save is running.
                if (currentValue != newValue)
                {
                    notificationTypePreference.Enabled = newValue;
                    await SaveNotificationPreferencesAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                // SaveNotificationPreferencesAsync rethrows after setting the error state. Here
                // both the stored preference and the switch are put back to the value read before
                // the change.
                Crashes.TrackError(e);
                notificationTypePreference.Enabled = currentValue;
                setValue?.Invoke(currentValue);
            }
        }

        /// <summary>
        /// The per-token commands pass the token Guid; only bad debt asks before turning a token
        /// off.
        /// </summary>
        public async Task UpdateCheckInNotificationForTokenAsync(Guid xbot)
        {
            await UpdateNotificationForTokenAsync(CheckInNotificationPerToken, xbot);
        }

        public async Task UpdateCheckOutNotificationForTokenAsync(Guid xbot)
        {
            await UpdateNotificationForTokenAsync(CheckOutNotificationPerToken, xbot);
        }

        public async Task UpdateBadDebtNotificationForTokenAsync(Guid xbot)
        {
            await UpdateNotificationForTokenAsync(BadDebtNotificationPerToken, xbot, true);
        }

        public async Task UpdateLowBalanceNotificationForTokenAsync(Guid xbot)
        {
            await UpdateNotificationForTokenAsync(LowBalanceNotificationPerToken, xbot);
        }

        async Task UpdateNotificationForTokenAsync(IList<NotificationSettingCheckboxViewModel> notificationSettingsPerToken, Guid xbot) 
            => await UpdateNotificationForTokenAsync(notificationSettingsPerToken, xbot, false);
        /// <summary>
        /// tokenSetting.Enabled is treated as the new state: false together with showConfirmation
        /// means the user is turning the token off.
        /// </summary>
        async Task UpdateNotificationForTokenAsync(IList<NotificationSettingCheckboxViewModel> notificationSettingsPerToken, Guid xbot, bool showConfirmation)
        {
            // This method can be fired while a confirmation dialog from another method is still open; in that case it is ignored.
            if (WaitingForConfirmation)
                return;

            // SingleOrDefault throws if two entries share the Id; an unknown Id is ignored.
            var tokenSetting = notificationSettingsPerToken.SingleOrDefault(token => token.Id == xbot);
            if (tokenSetting == null)
                return;

            bool disableNotification = false;

            if (!tokenSetting.Enabled && showConfirmation)
            {
                WaitingForConfirmation = true;

                // The checkbox shows as on while the dialog is open and is set to off only after
                // confirmation. Cancelling returns with it still on.
                tokenSetting.Enabled = true;
                disableNotification = await AskForConfirmationOnDisablingNotifications();

                if (!disableNotification)
                {
                    WaitingForConfirmation = false;
                    return;
                }

                tokenSetting.Enabled = false;
                WaitingForConfirmation = false;
            }
            
            // Three cases reach here: no confirmation needed, a confirmed disable, or an enable.
            // Each of them saves.
            if (!showConfirmation || disableNotification || tokenSetting.Enabled)
                await UpdateSettingForTokenAsync(tokenSetting);
        }

        /// <summary>
        /// Skips when a retrieve or save is running. Preferences are rebuilt while
        /// RetrievingNotificationPreferences is still true, so the update methods ignore the
        /// property sets made by the rebuild. WaitingForConfirmation is cleared only on success.
        /// </summary>
        private async Task RetrieveNotificationPreferencesAsync()
        {
            if (RetrievingNotificationPreferences || SavingNotificationPreferences)
                return;

            RetrievingNotificationPreferences = true;

            NotificationSettingState = LayoutState.Loading;
            try
            {
                var notificationPreferences = await _notifications.RetrieveNotificationPreferencesAsync().ConfigureAwait(false);
                ProcessNotificationPreferences(notificationPreferences);
                NotificationSettingState = LayoutState.None;
                WaitingForConfirmation = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                NotificationSettingState = LayoutState.Error;
            }
            finally
            {
                RetrievingNotificationPreferences = false;
            }
        }

        // Only shows non-retired cards in the app preferences page.
        private static NotificationPreferencesWithTokenDetails FilterOnlyCardsNonRetired(NotificationPreferencesWithTokenDetails notificationPreferences)
        {
            // Tokens with Status Retired are dropped, and a missing list becomes empty. Example:
            // details A, with any other status, and B, retired, keep only A.
            List<TokenSummary> tokenDetails = notificationPreferences.TokenDetails
                ?.Where(s => !(s != null && s.Status == MediumStatus.Retired))
                .ToList() ?? new List<TokenSummary>();

            // New preference objects are built instead of editing the input. Each keeps only the
            // token settings whose Xbot matches a kept token detail, so in the example a check-in
            // preference listing A and B keeps only A.
            List<NotificationTypePreference> Preferences = notificationPreferences.Preferences
                ?.Select(p => new NotificationTypePreference()
                {
                    Enabled = p.Enabled,
                    NotificationType = p.NotificationType,
                    Tokens = p.Tokens?.Where(s => tokenDetails.Any(t => t.Xbot == s.Xbot)).ToList() ?? new List<NotificationTokenSetting>()
                })
                .ToList() ?? new List<NotificationTypePreference>();

            // Both lists in the result are never null.
            return new NotificationPreferencesWithTokenDetails
            {
                TokenDetails = tokenDetails,
                Preferences = Preferences
            };

        }

        /// <summary>
        /// Replaces the working copy and rebuilds each type's switch and token list. Check-in and
        /// check-out show every kept token, bad debt only tokens that TokenHelper.IsEmvClt rejects,
        /// and low balance only tokens it accepts. This matches BadDebtPreferencesVisible and
        /// LowBalancePreferencesVisible.
        /// </summary>
        private void ProcessNotificationPreferences(NotificationPreferencesWithTokenDetails notificationPreferences)
        {
            _notificationPreferences = FilterOnlyCardsNonRetired(notificationPreferences);

            SetNotificationTypePreferences(NotificationType.Checkin,
                value => CheckInNotificationEnabled = value,
                value => CheckInNotificationPerToken = value,
                false
            );

            SetNotificationTypePreferences(NotificationType.Checkout,
               value => CheckOutNotificationEnabled = value,
               value => CheckOutNotificationPerToken = value,
                false
            );

            SetNotificationTypePreferences(NotificationType.BadDebt,
               value => BadDebtNotificationEnabled = value,
               value => BadDebtNotificationPerToken = value,
               true
            );

            SetNotificationTypePreferences(NotificationType.LowBalance,
               value => LowBalanceNotificationEnabled = value,
               value => LowBalanceNotificationPerToken = value,
               true, true
            );

        }

        /// <summary>
        /// A type missing from the preferences shows as off with an empty list. SingleOrDefault
        /// throws if the type appears twice.
        /// </summary>
        private void SetNotificationTypePreferences(NotificationType notificationType, Action<bool> setNotificationTypeEnabled, Action<IList<NotificationSettingCheckboxViewModel>> setNotificationTypeTokenPreferences, bool mediumTypeVerification, bool shouldBeOvPas = false)
        {
            var notificationTypePreferences = _notificationPreferences.Preferences?.SingleOrDefault(p => p.NotificationType == notificationType);

            setNotificationTypeEnabled(notificationTypePreferences?.Enabled ?? false);
            setNotificationTypeTokenPreferences(FilterTokens(mediumTypeVerification, shouldBeOvPas, notificationTypePreferences));
        }

        /// <summary>
        /// Pairs each token setting with its TokenSummary by Xbot, which is null when none matches,
        /// and orders by the summary's Personalization Order. Entries with no order come first, and
        /// OrderBy keeps equal keys in input order. With no preference for the type, the result is
        /// an empty list.
        /// </summary>
        List<NotificationSettingCheckboxViewModel> FilterTokens(bool mediumTypeVerification, bool shouldBeOvPas, NotificationTypePreference notificationTypePreferences) => notificationTypePreferences?.Tokens
            ?.Where(tokenPreference =>
            {
                if (mediumTypeVerification)
                    return OvPasCheck(shouldBeOvPas, tokenPreference);

                return true;
            })
            .Select(tokenPreference =>
            new NotificationSettingCheckboxViewModel(tokenPreference,
            _notificationPreferences.TokenDetails.FirstOrDefault(t => t.Xbot == tokenPreference.Xbot)))
            .OrderBy(tokenPreference => _notificationPreferences.TokenDetails.FirstOrDefault(t => t.Xbot == tokenPreference.Id)?.Personalization?.Order)
            .ToList() ?? new List<NotificationSettingCheckboxViewModel>();

        /// <summary>
        /// True when TokenHelper.IsEmvClt's verdict on the token's medium type equals
        /// shouldBeOvPas. The medium type passed is null when no token detail has the same Xbot.
        /// </summary>
        private bool OvPasCheck(bool shouldBeOvPas, NotificationTokenSetting tokenPreference) => shouldBeOvPas == TokenHelper.IsEmvClt(
            _notificationPreferences
            .TokenDetails
            .FirstOrDefault(t => t.Xbot == tokenPreference.Xbot)
            ?.MediumType);

        /// <summary>
        /// Sends the whole working copy, not just this token. On failure the checkbox is flipped
        /// back 100 ms later, and the error is not rethrown.
        /// </summary>
        private async Task UpdateSettingForTokenAsync(ISettingCheckboxViewModel tokenSetting)
        {
            bool exceptionOccurred = false;
            try
            {
                await SaveNotificationPreferencesAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                exceptionOccurred = true;
            }

            if (exceptionOccurred)
            {
                await Task.Delay(100).ConfigureAwait(false);
                tokenSetting.Enabled = !tokenSetting.Enabled;
            }
        }

        /// <summary>
        /// Skips silently when a retrieve or save is running, so a caller's change may stay only in
        /// the working copy. On success the server reply is rebuilt while
        /// SavingNotificationPreferences is still true, so the resulting property sets start no new
        /// saves. On failure the page enters the save-error state and the exception is rethrown so
        /// callers can revert their control.
        /// </summary>
        private async Task SaveNotificationPreferencesAsync()
        {
            if (RetrievingNotificationPreferences || SavingNotificationPreferences)
                return;

            SavingNotificationPreferences = true;
            NotificationPreferencesSaveError = false;

            try
            {
                var updatedNotificationPreferences = await _notifications.UpdateNotificationPreferencesAsync(_notificationPreferences);
                ProcessNotificationPreferences(updatedNotificationPreferences);
                NotificationSettingState = LayoutState.None;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                NotificationSettingState = LayoutState.Error;
                NotificationPreferencesSaveError = true;
                throw;
            }
            finally
            {
                SavingNotificationPreferences = false;
            }
        }

        /// <summary>
        /// Shows Loading while the OS settings page opens, and re-reads the permission if opening
        /// fails. The finally always marks the trip, so UpdateNotificationDeviceRegistration, run
        /// at the end of NavigatedToPage, then syncs the device registration with the permission in
        /// force.
        /// </summary>
        public async Task GoToNotificationSettings()
        {
            NotificationEnabledState = LayoutState.Loading;

            try
            {
                _pushNotificationPermissionReaderService.GoToNotificationSettings();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                await LoadNotificationStateAsync();
            }
            finally
            {
                NotificationEnabledState = LayoutState.None;
                NotificationSettingsOpened = true;
            }
        }

        /// <summary>
        /// Asks only on iOS, judged by comparing the platform string with DevicePlatform.iOS; other
        /// platforms return false without asking. A failure is recorded, the permission is read
        /// again, and false is returned so the caller falls back to the settings dialog.
        /// </summary>
        public async Task<bool> AskForNotificationPermissionsOnIos()
        {
            try
            {
                if (_deviceInfoService.Platform == DevicePlatform.iOS.ToString())
                    return await _pushNotificationPermissionService.AskForPermissionAsync();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                await LoadNotificationStateAsync();
            }

            return false;
        }

        /// <summary>
        /// Serves both type-level and per-token confirmation with the same dialog texts. Callers
        /// treat true as consent to turn the notification off.
        /// </summary>
        private async Task<bool> AskForConfirmationOnDisablingNotifications()
        {
            return await _dialogs.ShowDialogAsync(AppResources.NotificationSettingsPage_BadDebtNotificationDialogTitle, AppResources.NotificationSettingsPage_BadDebtNotificationDialogMessage, AppResources.NotificationSettingsPage_BadDebtNotificationDialogOkText, AppResources.NotificationSettingsPage_BadDebtNotificationDialogCancelText);
        }

        private bool NotEligibleForNotificationTypeUpdate()
        {
            // Covers the periods in which this class sets the switches itself: a retrieve, a save,
            // either section loading, or an open confirmation dialog.
            return RetrievingNotificationPreferences || SavingNotificationPreferences || !IsNotLoading || WaitingForConfirmation;
        }
    }
}
