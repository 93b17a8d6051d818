using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.Services;

/// <summary>
/// Keeps the user's theme choice in the preferences and applies it to the running app.
/// </summary>
public class Theme : ITheme
{
    private readonly IPreferencesService _preferencesService;

    public Theme(IPreferencesService preferencesService)
    {
        _preferencesService = preferencesService ?? throw new ArgumentNullException(nameof(preferencesService));
    }

    public void InitializeTheme() => Apply(CurrentUserTheme());

    /// <summary>
    /// The choice Default follows the phone's theme.
    /// </summary>
    public AppThemeOptions CurrentTheme()
    {
        var userTheme = CurrentUserTheme();
        if (userTheme != AppThemeOptions.Default)
        {
            return userTheme;
        }

        return Application.Current?.PlatformAppTheme == AppTheme.Dark ? AppThemeOptions.Dark : AppThemeOptions.Light;
    }

    public AppThemeOptions CurrentUserTheme() => _preferencesService.UserAppTheme;

    /// <summary>
    /// Returns true only when the choice changed.
    /// </summary>
    public bool PersistThemePreference(AppThemeOptions newTheme)
    {
        if (CurrentUserTheme() == newTheme)
        {
            return false;
        }

        _preferencesService.UserAppTheme = newTheme;
        Apply(newTheme);
        return true;
    }

    /// <summary>
    /// "light" or "dark", as theme-specific file names end, e.g. travels_empty_state_dark.json.
    /// </summary>
    public string CurrentThemeResourceFriendlyName() => CurrentTheme() == AppThemeOptions.Dark ? "dark" : "light";

    private static void Apply(AppThemeOptions theme)
    {
        if (Application.Current is { } application)
        {
            application.UserAppTheme = theme switch
            {
                AppThemeOptions.Dark => AppTheme.Dark,
                AppThemeOptions.Light => AppTheme.Light,
                _ => AppTheme.Unspecified,
            };
        }
    }
}
