/*
 * Sets up localization, reports the current language, and saves a new language choice, returning a
 * bool.
 */
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.Services;
public interface ILanguageInfo
{
    void InitializeLocalization();
    Language CurrentLanguage();

    bool SaveLanguagePreference(Language newLanguage);
}
