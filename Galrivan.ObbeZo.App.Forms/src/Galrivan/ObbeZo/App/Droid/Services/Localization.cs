/*
 * Maps between the per-app locale held by AppCompatDelegate and the app's supported languages, and
 * changes that locale.
 */
using System;
using System.Globalization;
using AndroidX.AppCompat.App;
using AndroidX.Core.OS;
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Droid.Services
{
public static class Localization
{
public static Language LanguagePreference()
{
    try
    {
        var appLocales = AppCompatDelegate.ApplicationLocales;
        // Only the first app locale is checked, by its language subtag, so nl-BE reads as Dutch.
        // An empty list gives null and falls back to the default.
        var applicationLocale = appLocales.Get(0);

        if (applicationLocale is not null)
        {
            if (applicationLocale.Language.Equals("nl", StringComparison.OrdinalIgnoreCase))
                return SupportedLanguages.DutchLanguage;

            if (applicationLocale.Language.Equals("en", StringComparison.OrdinalIgnoreCase))
                return SupportedLanguages.EnglishLanguage;
        }

        return SupportedLanguages.DefaultLanguage();
    }
    catch (CultureNotFoundException)
    {
        return SupportedLanguages.DefaultLanguage();
    }
}

public static void UpdateLanguagePreference(Language newLanguage)
{
    if (newLanguage == null)
        throw new ArgumentNullException(nameof(newLanguage));

    // Returns early when the language does not change, which avoids a needless restart.
    if (LanguagePreference().Equals(newLanguage))
        return;

    // The system choice clears the app locale so that the device language applies. Otherwise
    // English, for example, is stored as the tag en. The app then restarts to apply it.
    if (newLanguage.IsSystemLanguage)
        AppCompatDelegate.ApplicationLocales = LocaleListCompat.EmptyLocaleList;
    else
        AppCompatDelegate.ApplicationLocales = LocaleListCompat.ForLanguageTags(newLanguage.CultureInfo.TwoLetterISOLanguageName);

    Forms.App.CurrentObbeZoApp.StartOrRestartApp();
}
}
}
