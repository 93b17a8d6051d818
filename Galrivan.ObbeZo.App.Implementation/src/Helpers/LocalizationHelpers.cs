/*
 * Reads one language's string from a JSON object keyed by lowercase two-letter language codes, and
 * returns it as a Uri.
 */
using System.Globalization;
using System.Text.Json;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

public static class LocalizationHelpers
{
    /// <summary>
    /// For example, with culture nl-NL the "nl" property is read, and its value must be an absolute
    /// URI or the Uri constructor throws.
    /// </summary>
    public static Uri GetLocalizedUri(this string localizedJsonLink, CultureInfo? cultureInfo = null) =>
        new Uri(GetLocalizedString(localizedJsonLink, cultureInfo));

    private static string GetLocalizedString(this string localizedJsonString, CultureInfo? cultureInfo = null)
    {
        if (cultureInfo is null)
        {
            cultureInfo = CultureInfo.CurrentUICulture;
        }

        var document = JsonDocument.Parse(localizedJsonString);
        // We are assuming that the language code will not be like "zh-cn(Chinese)" or "en-us(English)"
        JsonElement root = document.RootElement;
        // A missing language key makes GetProperty throw KeyNotFoundException, and there is no
        // fallback language.
        root = root.GetProperty(cultureInfo.TwoLetterISOLanguageName.ToLowerInvariant());

        // A non-string value makes GetString throw.
        return root.GetString();
    }
}
