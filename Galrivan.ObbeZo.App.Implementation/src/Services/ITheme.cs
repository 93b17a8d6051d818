/*
 * Sets up the theme, reports the current theme and the user-chosen theme, saves a new choice, and
 * gives the current theme's resource name.
 */
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface ITheme
{
    void InitializeTheme();
    AppThemeOptions CurrentTheme();
    AppThemeOptions CurrentUserTheme();
    bool PersistThemePreference(AppThemeOptions newTheme);

    string CurrentThemeResourceFriendlyName();
}
