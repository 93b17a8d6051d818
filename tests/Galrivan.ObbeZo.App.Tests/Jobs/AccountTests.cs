/*
 * Drives the Account tab on a headless phone. OnAccount marks onboarding done, runs an optional
 * preparation before the app starts, lets a test change services after start but before sign-in,
 * then signs in and opens the Account tab. Numbered taps pick screen elements by number, and
 * Essentials.Browser.Opened holds the last link handed to the browser. The last test calls
 * LanguageInfo directly with an in-memory device service and restores English in a finally block,
 * because the culture it sets is global.
 */
using System.Diagnostics;
using System.Globalization;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Localization;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using ObbeZo.Headless;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>The Account tab: account info, language, theme, licences, tester settings.</summary>
[Collection(PhoneCollection.Name)]
public class AccountTests
{
    private static PhoneSession OnAccount(Action prepare = null, Action<IServiceProvider> beforeSignIn = null)
    {
        var phone = PhoneSession.Start(() => { Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true); prepare?.Invoke(); });
        // Startup.ServiceProvider exists only once the app has started, so service changes come
        // after Start and before SignIn.
        beforeSignIn?.Invoke(Startup.ServiceProvider);
        phone.SignIn().Do("tab Account");
        return phone;
    }

    [Fact]
    public void AccountInfo_ShowsTheEmailVersionAndEnvironmentAndTheTermsOpenInTheBrowser()
    {
        var phone = OnAccount();
        // The newline after the email shows it ends its line on the screen.
        Assert.Contains("rider@example.com\n", phone.Screen);
        Assert.Contains("Version 1.0.0\nTest", phone.Screen);
        phone.Tap("Terms and conditions");
        Assert.EndsWith("/en/terms-and-conditions.pdf", Essentials.Browser.Opened.AbsolutePath);
    }

    [Fact]
    public void Language_DutchRestartsTheAppInDutchWhichStaysAfterARestartAndEnglishBringsItBack()
    {
        var phone = OnAccount();
        phone.Do("tap 2");
        phone.Do("tap 2");
        // Choosing Dutch restarts the app after an alert, which opens on the trips page.
        Assert.Contains("Language changed", phone.Do("tap 4"));
        phone.Do("alert OK");
        Assert.IsType<TripsPage>(phone.Page);
        Assert.Contains("[Instellingen]", phone.Do("tab Account"));
        phone.Tap("Algemene voorwaarden");
        Assert.EndsWith("/nl/algemene-voorwaarden.pdf", Essentials.Browser.Opened.AbsolutePath);
        phone.Do("tab Service");
        phone.Tap("Alle vragen");
        Assert.EndsWith("/nl/veelgestelde-vragen", Essentials.Browser.Opened.AbsolutePath);

        // A stored "nl" in the "phone" preferences makes the next start Dutch without any taps.
        phone = OnAccount(() => Preferences.Set("AppLanguage", "nl", "phone"));
        Assert.Contains("[Instellingen]", phone.Screen);
        phone.Do("tap 2");
        phone.Do("tap 2");
        phone.Do("tap 6");
        phone.Do("alert OK");
        Assert.Contains("[Settings]", phone.Do("tab Account"));
        // Switching back to English also resets the global resource culture, which later tests
        // rely on.
        Assert.Equal("en-US", AppResources.Culture.Name);
    }

    [Fact]
    public void Theme_DarkIsSavedAndAppliedWithTheDialogOnceAndAppliedAgainAtTheStart()
    {
        var phone = OnAccount();
        phone.Do("tap 2");
        phone.Do("tap 3");
        Assert.Contains("Theme changed", phone.Do("tap 4"));
        phone.Do("alert OK");
        Assert.Equal(AppTheme.Dark, Application.Current.UserAppTheme);
        Assert.Equal(AppThemeOptions.Dark, Startup.ServiceProvider.GetRequiredService<IPreferencesService>().UserAppTheme);
        // Applying the same theme again shows no dialog.
        Assert.DoesNotContain("!! alert", phone.Do("tap 4"));

        // A Light preference stored before start is applied as the app starts.
        PhoneSession.Start(() => Preferences.Set(nameof(IPreferencesService.UserAppTheme), nameof(AppThemeOptions.Light)));
        Assert.Equal(AppTheme.Light, Application.Current.UserAppTheme);
    }

    [Fact]
    public void Licenses_ListedAndClosedByBackAndByCancel()
    {
        var phone = OnAccount();
        Assert.Contains("Json.NET (Newtonsoft.Json)", phone.Tap("Licenses"));
        // Back and Cancel both close the licence list and return to the Account page.
        phone.Do("back");
        Assert.IsType<AccountPage>(phone.Page);
        phone.Tap("Licenses");
        phone.Tap("Cancel");
        Assert.IsType<AccountPage>(phone.Page);
    }

    [Fact]
    public void TesterSettings_ApiFailureShowsTheFailedStateTestModeOffLetsCallsThroughADelayDelaysAndOffRestores()
    {
        var phone = OnAccount();
        phone.Tap("Test settings");
        phone.Do("tap 4");
        phone.Do("back");
        phone.Do("tab My cards");
        // With the API failure setting on, refreshing the cards shows the failed state.
        Assert.Contains("Something went wrong", phone.Do("refresh"));

        phone.Do("tab Account");
        phone.Tap("Test settings");
        phone.Do("tap 3");
        phone.Do("back");
        phone.Do("tab My cards");
        // With test mode off, calls reach the back office again and the cards load.
        Assert.Contains("[View payments]", phone.Do("refresh"));

        phone.Do("tab Account");
        phone.Tap("Test settings");
        phone.Do("tap 3");
        phone.Do("tap 4");
        // Picks a response delay in the tester settings.
        phone.Do("pick 5 1");
        phone.Do("back");
        phone.Do("tab My cards");
        var clock = Stopwatch.StartNew();
        phone.Do("refresh");
        // Polls in idle steps of 2 until the cards appear or 20 s pass; an elapsed time of at
        // least 1 s shows the delay took effect.
        while (!phone.Screen.Contains("[View payments]") && clock.Elapsed < TimeSpan.FromSeconds(20))
            phone.WaitUntilIdle(2);
        Assert.InRange(clock.Elapsed, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(20));
    }

    [Fact]
    public void TesterSettings_OnlyInStaging()
    {
        Assert.True(EnvironmentHelper.IsStagingEnvironment("acceptance"));
        Assert.False(EnvironmentHelper.IsStagingEnvironment("Production"));

        // The environment is set to Production before sign-in, so the Account page hides the
        // tester settings and does not show the environment name.
        var phone = OnAccount(beforeSignIn: services => services.GetRequiredService<ObbeZoApiConfiguration>().ApiOptions.EnvironmentName = "Production");
        Assert.Contains("Version 1.0.0", phone.Screen);
        Assert.DoesNotContain("Test settings", phone.Screen);
        Assert.DoesNotContain("Production", phone.Screen);
    }

    [Fact]
    public void LanguageChoice_SetsTheCultureAndTheTextsOnlyWhenItChanges()
    {
        var device = new StoredLanguage();
        var language = new LanguageInfo(device);
        try
        {
            Assert.True(language.SaveLanguagePreference(SupportedLanguages.DutchLanguage));
            // Saving the same language again reports no change.
            Assert.False(language.SaveLanguagePreference(SupportedLanguages.DutchLanguage));
            language.InitializeLocalization();
            Assert.Equal("nl-NL", CultureInfo.CurrentUICulture.Name);
            Assert.Equal("nl-NL", AppResources.Culture.Name);
            Assert.Equal("Instellingen", AppResources.Settings);
        }
        finally
        {
            // Restores English for the global culture even when an assertion above fails.
            device.AppLanguage = SupportedLanguages.EnglishLanguage;
            language.InitializeLocalization();
        }
    }

    /// <summary>
    /// Holds the chosen language in memory in place of the device's storage.
    /// </summary>
    private sealed class StoredLanguage : IDeviceInfoService
    {
        public Language AppLanguage { get; set; } = SupportedLanguages.EnglishLanguage;
        public string Platform { get; set; }
    }
}
