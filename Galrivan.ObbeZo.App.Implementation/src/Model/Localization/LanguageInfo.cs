/*
 * Reads and stores the app language through IDeviceInfoService. InitializeLocalization takes
 * CurrentLanguage and writes its CultureInfo into the current thread, the defaults for later
 * threads, and AppResources. SaveLanguagePreference writes to the service only when the language
 * differs and reports whether it did.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.Model.Localization;

public class LanguageInfo : ILanguageInfo
{
    private readonly IDeviceInfoService _deviceInfoService;

    public LanguageInfo(IDeviceInfoService deviceInfoService)
    {
        // A null service fails at construction, not at first use.
        _deviceInfoService = deviceInfoService ??
                             throw new ArgumentNullException(nameof(deviceInfoService));
    }

    [ExcludeFromCodeCoverage(Justification = "Language cannot be tested")]
    public void InitializeLocalization()
    {
        InitLanguageAndLocalizeApp(this.CurrentLanguage());
    }

    /// <summary>
    /// Returns current language.
    /// </summary>
    public Language CurrentLanguage()
    {
        try
        {
            // Only CultureNotFoundException from the service falls back to
            // SupportedLanguages.DefaultLanguage(); other exceptions propagate.
            return _deviceInfoService.AppLanguage;
        }
        catch (CultureNotFoundException)
        {
            return SupportedLanguages.DefaultLanguage();
        }
    }

    [ExcludeFromCodeCoverage(Justification = "Language cannot be tested")]
    private static void InitLanguageAndLocalizeApp(Language? language)
    {
        if (language is null)
        {
            throw new ArgumentNullException(nameof(language));
        }

        // Both UI and formatting cultures are set, on the current thread and as DefaultThread
        // values, so threads started later also use this language.
        Thread.CurrentThread.CurrentUICulture = language.CultureInfo;
        Thread.CurrentThread.CurrentCulture = language.CultureInfo;
        CultureInfo.DefaultThreadCurrentCulture = language.CultureInfo;
        CultureInfo.DefaultThreadCurrentUICulture = language.CultureInfo;
        CultureInfo.CurrentUICulture = language.CultureInfo;
        CultureInfo.CurrentCulture = language.CultureInfo;
        // Resource lookups through AppResources use this culture regardless of the thread culture.
        AppResources.Culture = language.CultureInfo;
    }

    public bool SaveLanguagePreference(Language newLanguage)
    {
        if (newLanguage is null)
        {
            throw new ArgumentNullException(nameof(newLanguage));
        }

        // A different language is stored and returns true; the same language writes nothing and
        // returns false.
        if (_deviceInfoService.AppLanguage != newLanguage)
        {
            _deviceInfoService.AppLanguage = newLanguage;
            return true;
        }
        return false;
    }
}
