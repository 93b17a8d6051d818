using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using AppTheme = Galrivan.ObbeZo.App.Implementation.Model.AppThemeOptions;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Settings
{
    /// <summary>
    ///     ViewModel for the "ThemeSettingsPage"
    /// </summary>
    public class ThemeSettingsPageViewModel : BasePageViewModel
    {
        private readonly ITheme _theme;
        private readonly IDialog _dialogs;

        private AppTheme _currentAppTheme;

        public ThemeSettingsPageViewModel(
            IAnalyticsService analyticsService,
            ITheme theme,
            IDialog dialog) : base(analyticsService)
        {
            _theme = theme;
            _dialogs = dialog;

        }

        /// <summary>
        /// A new command instance is created on every read.
        /// </summary>
        public IAsyncRelayCommand<AppThemeOptions> OnAppThemeSelectedCommand => new AsyncRelayCommand<AppTheme>(OnAppThemeSelected);

        public AppThemeSetting DarkAppTheme => new(AppTheme.Dark, _currentAppTheme == AppTheme.Dark);

        public AppThemeSetting LightAppTheme => new(AppTheme.Light, _currentAppTheme == AppTheme.Light);

        public AppThemeSetting AutomaticAppTheme => new(AppTheme.Default, _currentAppTheme == AppTheme.Default);

        public override Task InitializeAsync(CancellationToken token)
        {
            _currentAppTheme = _theme.CurrentUserTheme();
            this.RefreshScreen(_currentAppTheme);
            return Task.CompletedTask;
        }

        private async Task OnAppThemeSelected(AppTheme newTheme)
        {
            // The confirmation dialog is shown only when the stored preference actually changed;
            // the screen is refreshed in both cases.
            var themeChanged = _theme.PersistThemePreference(newTheme);

            if (themeChanged)
            {
                await _dialogs.ShowConfirmDialogAsync(
                    AppResources.ThemeSettingsPage_Alert_Title,
                    AppResources.ThemeSettingsPage_Alert_Body,
                    AppResources.Ok);
            }

            this.RefreshScreen(newTheme);
        }

        // This method is required becasue it ensures the UI 
        // functions correctly by reloading all the Cards.
        public void RefreshScreen(AppTheme newTheme)
        {
            _currentAppTheme = newTheme;
            this.OnPropertyChanged(nameof(this.DarkAppTheme));
            this.OnPropertyChanged(nameof(this.LightAppTheme));
            this.OnPropertyChanged(nameof(this.AutomaticAppTheme));
            // No property with this name exists on this viewmodel, so the name raised here does
            // not match any of its properties.
            this.OnPropertyChanged("IsUserDefault");
        }
    }
}
