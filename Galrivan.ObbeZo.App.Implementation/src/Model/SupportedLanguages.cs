/*
 * Provides the two app languages and picks a default one from a culture: Dutch for any "nl"
 * culture, English otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public static class SupportedLanguages
{
    /// <summary>
    /// These fixed instances have IsSystemLanguage set to false, so they never equal a
    /// DefaultLanguage result.
    /// </summary>
    public static readonly Language DutchLanguage = CreateDutchLanguage(false);

    public static readonly Language EnglishLanguage = CreateEnglishLanguage(false);

    [ExcludeFromCodeCoverage]
    public static Language DefaultLanguage(CultureInfo? defaultCulture = null)
    {
        // Falls back to the installed UI culture when none is given. For example, "nl-BE" gives
        // "nl" and so a system-flagged "nl-NL", while "fr-FR" gives a system-flagged "en-US". A
        // CultureNotFoundException also yields English.
        var culture = defaultCulture ?? CultureInfo.InstalledUICulture;
        try
        {
            var twoLetterIsoLanguageName = culture.TwoLetterISOLanguageName;

            if (twoLetterIsoLanguageName.StartsWith("nl", StringComparison.InvariantCultureIgnoreCase))
            {
                return CreateDutchLanguage(isSystemLanguage: true);
            }
            return CreateEnglishLanguage(isSystemLanguage: true);
        }
        catch (CultureNotFoundException)
        {
            return CreateEnglishLanguage(isSystemLanguage: true);
        }
    }

    private static Language CreateEnglishLanguage(bool isSystemLanguage) => new("en-US", isSystemLanguage);

    private static Language CreateDutchLanguage(bool isSystemLanguage) => new("nl-NL", isSystemLanguage);
};
