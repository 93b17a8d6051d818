/*
 * Theme choices, used by ITheme and by IPreferencesService.UserAppTheme; Default is offered
 * alongside Dark and Light.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;
public enum AppThemeOptions
{
    Default,
    Dark,
    Light,
}
