using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
#pragma warning disable CA1416 // Validate platform compatibility

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Settings
{
    /// <summary>
    ///     ViewModel for the "LanguageSettingsPage"
    /// </summary>
    public class LanguageSettingsPageViewModel(
        IAnalyticsService analyticsService,
        ILanguageInfo languageService,
        IDialog dialog
        ) : BasePageViewModel(analyticsService)
    {
        private readonly ILanguageInfo _languageService = languageService ?? throw new ArgumentNullException(nameof(languageService));

        private readonly IDialog _dialog = dialog;


        private bool _isLoading;

        /// <summary>
        /// A new command instance is created on every read; the can-execute check blocks selection
        /// while IsLoading is true.
        /// </summary>
        public ICommand OnLanguageSelectedCommand =>
            new AsyncRelayCommand<LanguageSetting>(OnLanguageSelected, _ => !IsLoading);

        /// <summary>
        ///     Callback triggered when the "Open Language settings on button" was pressed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ICommand OnOpenLanguageSettingsCommand =>
            new Command(_ =>
            {
                AppInfo.ShowSettingsUI();
            }, _ => !IsLoading);

        /// <summary>
        ///     The list of all available languages as provided by the language service
        /// </summary>
        public LanguageSetting DutchLanguage =>
            new (SupportedLanguages.DutchLanguage, CurrentUserLanguage == SupportedLanguages.DutchLanguage);

        public LanguageSetting EnglishLanguage =>
            new (SupportedLanguages.EnglishLanguage, CurrentUserLanguage == SupportedLanguages.EnglishLanguage);

        /// <summary>
        /// The system-default entry is marked selected when the stored language equals the current
        /// default language.
        /// </summary>
        public LanguageSetting SystemLanguage =>
            new (SupportedLanguages.DefaultLanguage(),
                CurrentUserLanguage == SupportedLanguages.DefaultLanguage());

        public Language CurrentUserLanguage => _languageService.CurrentLanguage();

        [ExcludeFromCodeCoverage]
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        private async Task OnLanguageSelected(LanguageSetting newLanguage)
        {
            /* Due to caching of the view on iOS, there is no option for changing the language
                settings within the app.*/
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                return;
            }

            try
            {
                // Selecting the language that is already current does nothing; otherwise the
                // warning is shown and awaited before the preference is saved.
                if (newLanguage.Language != _languageService.CurrentLanguage())
                {
                    // display a warning first
                    await _dialog.ShowConfirmDialogAsync(
                        AppResources.LanguageSettingsPage_Alert_Title,
                        AppResources.LanguageSettingsPage_Alert_Body,
                        AppResources.LanguageSettingsPage_Alert_Button);
                    _languageService.SaveLanguagePreference(newLanguage.Language);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            finally
            {
                IsLoading = false;
                // A null property name notifies every binding, so all three language settings are
                // rebuilt with their new selected state.
                this.OnPropertyChanged(default(string));
            }
        }
    }

    /// <summary>
    ///     Viewmodel object representing an available language setting.
    ///     <param name="language">The language represented by this object</param>
    ///     <param name="isUserDefault">Indicates whether this is the language the user has currently selected</param>
    /// </summary>
    public class LanguageSetting
    {
        public Language Language { get; }

        public bool IsUserDefault { get; set; }

        public LanguageSetting(Language language, bool isUserDefault)
        {
            Language = language;
            IsUserDefault = isUserDefault;
        }

        /// <summary>
        ///     This accessibility text is used if the screenreader can't handle the "checked" UI property.
        /// </summary>
        public string AccessibilityText
        {
            // The selected state is also spoken in text for screen readers that cannot read the
            // checked state.
            get
            {
                if (!IsUserDefault)
                {
                    return string.Format(CultureInfo.InvariantCulture, AppResources.Accessibility_XNotSelected, Language.DisplayName);
                }
                else
                {
                    return string.Format(CultureInfo.InvariantCulture, AppResources.Accessibility_XSelected, Language.DisplayName);
                }
            }
        }

        /// <summary>
        ///     This accessibility Hint informs the user that he/she is free to select any language.
        /// </summary>
        public string AccessibilityHint
        {
            get
            {
                // Only languages that are not selected get a selection hint; the current one gets
                // an empty hint.
                if (!IsUserDefault)
                {
                    return AppResources.Accessibility_SelectHint;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
    }
}
