/*
 * Backs the settings page by showing the push-notification permission state, the current language
 * and the current theme. The constructor rejects null dependencies and starts the notification
 * area in Loading. InitializeAsync then awaits the permission query first and afterwards reads
 * language and theme synchronously, in that order. The notification state returns to None in a
 * finally block, whatever the query's outcome. All bindable properties raise change notifications
 * through SetProperty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages
{
    /// <summary>
    /// Viewmodel for the SettingsPage (Instellingen)
    /// </summary>
    public class SettingsPageViewModel : BasePageViewModel
    {
        private readonly IPushNotificationPermissionReaderService _pushNotificationPermissionReaderService;
        private readonly ILanguageInfo _languageService;
        private readonly ITheme _theme;
        private bool _notificationEnabled;
        /// <summary>
        /// Loading while the permission query runs, None once it has finished, whether it succeeded
        /// or threw.
        /// </summary>
        private LayoutState _notificationSettingState;
        private Language _userLanguage;
        private AppThemeOptions _userTheme;

        public static string AppSettings => AppResources.SettingsPage_AppSettings;
        public static string Notifications => AppResources.SettingsPage_Notifications;
        public ICommand NavigateToLanguageSettingsCommand { get; set; }
        public ICommand NavigateToThemeSettingsCommand { get; set; }

        /// <summary>
        /// Gets or sets setting notification layout state
        /// </summary>
        public LayoutState NotificationSettingState
        {
            get => _notificationSettingState;
            set => SetProperty(ref _notificationSettingState, value);
        }

        /// <summary>
        /// Gets or sets notification enabled state
        /// </summary>
        public bool NotificationEnabled
        {
            get => _notificationEnabled;
            set => SetProperty(ref _notificationEnabled, value);
        }

        /// <summary>
        /// Gets or sets user language
        /// </summary>
        public Language UserLanguage
        {
            get => _userLanguage;
            set => SetProperty(ref _userLanguage, value);
        }

        /// <summary>
        /// Gets or sets user theme
        /// </summary>
        public AppThemeOptions UserTheme
        {
            get => _userTheme;
            set => SetProperty(ref _userTheme, value);
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="analyticsService">for the analytics crap</param>
        public SettingsPageViewModel(IAnalyticsService analyticsService,IPushNotificationPermissionReaderService pushNotificationPermissionReaderService,ILanguageInfo languageService,ITheme theme) : base(analyticsService)
        {
            // Each dependency is null-checked, so a missing registration fails at construction
            // rather than later during InitializeAsync.
            _pushNotificationPermissionReaderService = pushNotificationPermissionReaderService ?? throw new ArgumentNullException(nameof(pushNotificationPermissionReaderService));
            _languageService = languageService ?? throw new ArgumentNullException(nameof(languageService));
            _theme = theme ?? throw new ArgumentNullException(nameof(theme));
            // Set before any loading starts so the view shows its loading layout until
            // InitializeAsync completes the query.
            NotificationSettingState = LayoutState.Loading;
        }

        [ExcludeFromCodeCoverage]
        /// <inheritdoc/>
        public override async Task InitializeAsync(CancellationToken token)
        {
            // Awaited first; if it throws, the exception propagates and the language and theme
            // lines below never run.
            await LoadUserNotificationSettingsAsync();
            LoadUserLanguageSettings();
            UserTheme = _theme.CurrentUserTheme();
        }

        private void LoadUserLanguageSettings() { UserLanguage = _languageService.CurrentLanguage();}

        private async Task LoadUserNotificationSettingsAsync()
        {
            // Reset on each call, so a repeated initialization shows the loading layout again even
            // after an earlier load finished.
            NotificationSettingState = LayoutState.Loading;

            try
            {
                // Because of ConfigureAwait(false), the continuation, and so the property setters
                // and their change notifications, may run off the calling thread.
                var enabled = await _pushNotificationPermissionReaderService.RetrievePermissionEnabledAsync().ConfigureAwait(false);
                NotificationEnabled = enabled;
            }
            finally
            {
                // Runs on success and on failure; on failure NotificationEnabled keeps its
                // previous value and the exception continues to InitializeAsync.
                NotificationSettingState = LayoutState.None;

            }
        }
    }
}
