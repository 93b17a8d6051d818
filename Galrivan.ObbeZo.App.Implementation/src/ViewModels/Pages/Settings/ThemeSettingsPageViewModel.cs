/*
 * Lets the user pick a dark, light or automatic app theme. InitializeAsync reads the stored theme
 * into _currentAppTheme. Each of the three setting properties builds a fresh AppThemeSetting,
 * marked selected when it matches that field. Choosing a theme persists it and shows a
 * confirmation dialog only when PersistThemePreference reports a change. RefreshScreen then
 * updates the field and raises notifications so bound items redraw with the new selection.
 */
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Settings
{
    /// <summary>
    ///     ViewModel for the "ThemeSettingsPage"
    /// </summary>
    public class ThemeSettingsPageViewModel : BasePageViewModel
    {
        private readonly ITheme _theme;
        private readonly IDialog _dialogs;

        /// <summary>
        /// Only RefreshScreen writes this field, so it keeps its default value until
        /// InitializeAsync has run.
        /// </summary>
        private AppThemeOptions _currentAppTheme;

        public ThemeSettingsPageViewModel(
            IAnalyticsService analyticsService,
            ITheme theme,
            IDialog dialog) : base(analyticsService)
        {
            _theme = theme;
            _dialogs = dialog;

        }

        /// <summary>
        /// Each read of this property creates a new command instance.
        /// </summary>
        public IAsyncRelayCommand<AppThemeOptions> OnAppThemeSelectedCommand => new AsyncRelayCommand<AppThemeOptions>(OnAppThemeSelected);

        public AppThemeSetting DarkAppTheme => new(AppThemeOptions.Dark, _currentAppTheme == AppThemeOptions.Dark);

        public AppThemeSetting LightAppTheme => new(AppThemeOptions.Light, _currentAppTheme == AppThemeOptions.Light);

        public AppThemeSetting AutomaticAppTheme => new(AppThemeOptions.Default, _currentAppTheme == AppThemeOptions.Default);

        public override Task InitializeAsync(CancellationToken token)
        {
            _currentAppTheme = _theme.CurrentUserTheme();
            this.RefreshScreen(_currentAppTheme);
            return Task.CompletedTask;
        }

        private async Task OnAppThemeSelected(AppThemeOptions newTheme)
        {
            var themeChanged = _theme.PersistThemePreference(newTheme);

            if (themeChanged)
            {
                await _dialogs.ShowConfirmDialogAsync(
                    AppResources.ThemeSettingsPage_Alert_Title,
                    AppResources.ThemeSettingsPage_Alert_Body,
                    AppResources.Ok);
            }

            // Runs whether or not the preference changed, so reselecting the current theme still
            // refreshes the items.
            this.RefreshScreen(newTheme);
        }

        // This method is required becasue it ensures the UI 
        // functions correctly by reloading all the Cards.
        public void RefreshScreen(AppThemeOptions newTheme)
        {
            _currentAppTheme = newTheme;
            this.OnPropertyChanged(nameof(this.DarkAppTheme));
            this.OnPropertyChanged(nameof(this.LightAppTheme));
            this.OnPropertyChanged(nameof(this.AutomaticAppTheme));
            this.OnPropertyChanged("IsUserDefault");
        }
    }
}
