/*
 * Describes theme choices for a settings list. AppThemeSetting pairs a theme with whether it is
 * the user's current choice and builds accessibility text from that. ToDisplayString gives each
 * theme its localized label.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

using System;
using System.Diagnostics.CodeAnalysis;

using Galrivan.ObbeZo.App.Content;


public class AppThemeSetting
{
    public AppThemeOptions Theme { get; }
    public bool IsUserDefault { get; }

    public AppThemeSetting(AppThemeOptions theme, bool isUserDefault)
    {
        Theme = theme;
        IsUserDefault = isUserDefault;
    }

    /// <summary>
    /// Fills the Selected or NotSelected resource format with the theme's label, using the
    /// invariant culture. For example, Dark when not chosen uses Accessibility_XNotSelected.
    /// </summary>
    public string AccessibilityText
    {
        get
        {
            if (!IsUserDefault)
            {
                return string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    AppResources.Accessibility_XNotSelected,
                    Theme.ToDisplayString());
            }
            return string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                AppResources.Accessibility_XSelected,
                Theme.ToDisplayString());
        }
    }

    /// <summary>
    /// Only an unselected option gets a hint; the chosen one returns an empty string.
    /// </summary>
    public string AccessibilityHint
    {
        get
        {
            if (!IsUserDefault)
                return AppResources.Accessibility_SelectHint;
            return "";
        }
    }
}

[ExcludeFromCodeCoverage]
public static class AppThemeExtensions
{
    /// <summary>
    /// Any value other than Default, Light or Dark throws ArgumentOutOfRangeException, so a new
    /// theme member needs a case here.
    /// </summary>
    public static string ToDisplayString(this AppThemeOptions theme)
    {
        return theme switch
        {
            AppThemeOptions.Default => AppResources.AppTheme_SystemDefault,
            AppThemeOptions.Light => AppResources.AppTheme_Light,
            AppThemeOptions.Dark => AppResources.AppTheme_Dark,

            _ => throw new ArgumentOutOfRangeException(theme.ToString()),
        };
    }
}
