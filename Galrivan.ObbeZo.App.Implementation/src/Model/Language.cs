using System.Globalization;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// A language the app can show. Two languages are equal when culture and the system-language
/// flag match, so "automatic" Dutch differs from a chosen Dutch.
/// </summary>
public record Language
{
    public Language(string culture, bool isSystemLanguage)
    {
        CultureInfo = new CultureInfo(culture);
        IsSystemLanguage = isSystemLanguage;
    }

    public CultureInfo CultureInfo { get; }

    public bool IsSystemLanguage { get; }

    public string TwoLetterIsoLanguage => CultureInfo.TwoLetterISOLanguageName;

    public string DisplayName => IsSystemLanguage
        ? AppResources.LanguageSettingsPage_Automatic
        : TwoLetterIsoLanguage == "nl" ? AppResources.Dutch : AppResources.English;
}
