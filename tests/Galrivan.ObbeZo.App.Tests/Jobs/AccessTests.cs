using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.WhatsNew;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using ObbeZo.Api.StandIn;
using ObbeZo.Headless;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>First run, sign in, create account, sign out, delete account, app updates, changed documents, disruption notices.</summary>
[Collection(PhoneCollection.Name)]
public class AccessTests
{
    /// <summary>
    /// A single client serves every back-office call in this class.
    /// </summary>
    private static readonly HttpClient Http = new();

    /// <summary>
    /// Runs before the app starts, so the app treats onboarding as done and opens on the identity
    /// page.
    /// </summary>
    private static void Onboarded() => Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true);

    private static PhoneSession SignedIn(params string[] settings)
    {
        var phone = PhoneSession.Start(Onboarded, settings);
        phone.Tap("Log in");
        // The sign-in alert is answered with the seeded rider account's email.
        phone.Do("alert rider@example.com");
        return phone;
    }

    /// <summary>The page under the modals: the root navigation's current page.</summary>
    private static Page Underneath(PhoneSession phone) => ((NavigationPage)phone.Window.Page).CurrentPage;

    /// <summary>
    /// A call to the back office as the given account, off the phone's main thread (whose loop runs only
    /// while a command runs).
    /// </summary>
    internal static HttpResponseMessage BackOffice(PhoneSession phone, string email, HttpMethod method, string path, object body = null) => Task.Run(async () =>
    {
        // Every call signs in first through the back office's signin endpoint and sends its
        // accessToken as the bearer token; a body, when given, goes as JSON.
        var answer = await Http.PostAsJsonAsync(new Uri(phone.Backend, "signin"), new { Email = email });
        var request = new HttpRequestMessage(method, new Uri(phone.Backend, path)) { Content = body == null ? null : JsonContent.Create(body) };
        request.Headers.Authorization = new("Bearer", (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("accessToken").GetString());
        return await Http.SendAsync(request);
    }).GetAwaiter().GetResult();

    /// <summary>
    /// The installation is found by the device id the app stored in the "phone" preferences. OK
    /// means the device is registered; NotFound means it was removed.
    /// </summary>
    private static HttpStatusCode DeleteInstallation(PhoneSession phone) =>
        BackOffice(phone, "rider@example.com", HttpMethod.Delete, "api/notifications/installations/" + Preferences.Get("DeviceId", "", "phone")).StatusCode;

    [Fact]
    public void FirstRunOnboardsThenSignInAndASecondStartSkipsOnboarding()
    {
        // A fresh, empty data folder and no preparation, so the app starts as on a first install.
        var data = "OBBEZO_DATA=" + Directory.CreateTempSubdirectory().FullName;
        var phone = PhoneSession.Start(null, data);
        Assert.IsType<OnboardingPage>(phone.Page);
        phone.Tap("Next");
        phone.Tap("Next");
        phone.Do("alert Allow");
        Assert.IsType<IdentityPage>(phone.Page);

        // A second start on the same data folder skips onboarding and opens straight on the
        // identity page.
        Assert.IsType<IdentityPage>(PhoneSession.Start(null, data).Page);
    }

    [Fact]
    public void SignInLoadsTheConfigRegistersTheDeviceAndOpensTheMainPage()
    {
        var phone = SignedIn();

        Assert.IsType<MainPage>(Underneath(phone));
        // After sign-in the main page sits underneath, with the notices page open on top of it.
        Assert.IsType<NoticesPage>(phone.Page);
        Assert.Equal(HttpStatusCode.OK, DeleteInstallation(phone));
    }

    [Fact]
    public void SignInWithoutInternetShowsTheNoInternetAlertAndLogInStaysForWhenItIsBack()
    {
        var phone = PhoneSession.Start(Onboarded);
        phone.Do("offline");

        // Tap returns the screen after the tap, which includes the alert.
        Assert.Contains("No internet connection", phone.Tap("Log in"));
        Assert.IsType<IdentityPage>(phone.Page);
        phone.Do("alert OK");
        phone.Do("online");
        // After going back online, the same Log in button works without restarting the app.
        phone.Tap("Log in");
        phone.Do("alert rider@example.com");
        Assert.IsType<MainPage>(Underneath(phone));
    }

    [Fact]
    public void CreateAccountNeedsBothBoxesTickedAndMakesAnAccountWithoutCards()
    {
        var phone = PhoneSession.Start(Onboarded);
        phone.Tap("Create account");
        // Element numbers are read from screen lines of the form "[n] checkbox", in screen order.
        var boxes = Regex.Matches(phone.Screen, @"\[(\d+)\] checkbox").Select(m => m.Groups[1].Value).ToList();
        // The footer's button shows only once both boxes are ticked; until then its hint does.
        var oneTicked = phone.Do("tap " + boxes[0]);
        Assert.DoesNotContain("[Create account]", oneTicked);
        Assert.Contains(AppResources.TermsOfServicePage_Agree, oneTicked);

        var bothTicked = phone.Do("tap " + boxes[1]);
        Assert.DoesNotContain(AppResources.TermsOfServicePage_Agree, bothTicked);
        phone.Tap("[Create account]");
        // An email that already has an account keeps the wizard on the terms page; the second
        // attempt uses a new email.
        phone.Do("alert rider@example.com");
        Assert.IsType<TermsOfServicePage>(phone.Page);
        phone.Tap("[Create account]");
        phone.Do("alert new@example.com");
        Assert.IsType<AccountCreatedPage>(phone.Page);
        phone.Tap("Continue");

        Assert.IsType<MainPage>(Underneath(phone));
        var cards = BackOffice(phone, "new@example.com", HttpMethod.Get, "api/transit-accounts").Content.ReadAsStringAsync().GetAwaiter().GetResult();
        // The new account's transit accounts come back as an empty JSON array.
        Assert.Equal(0, JsonDocument.Parse(cards).RootElement.GetArrayLength());
    }

    [Fact]
    public void SignOutWithoutInternetShowsTheErrorThenReturnsToTheIdentityPageAndRemovesTheDevice()
    {
        var phone = SignedIn();
        // These taps step through the changed terms, the changed privacy statement and What's new,
        // in the order the chain test below shows.
        phone.Tap("OK");
        phone.Tap("OK");
        phone.Tap("Next");
        phone.Do("tab Account");
        phone.Do("offline");
        phone.Tap("Log out");
        // Confirming sign-out while offline shows the generic error and keeps the session.
        Assert.Contains("Something went wrong. Please try again later.", phone.Do("alert Log out"));

        phone.Do("online");
        phone.Tap("Log out");
        phone.Do("alert Log out");

        Assert.IsType<IdentityPage>(phone.Page);
        // After sign-out the device's installation is gone.
        Assert.Equal(HttpStatusCode.NotFound, DeleteInstallation(phone));
    }

    [Fact]
    public void DeleteAccountRefusesAnotherEmailThenDeletesTheAccount()
    {
        var phone = SignedIn();
        phone.Tap("OK");
        phone.Tap("OK");
        phone.Tap("Next");
        phone.Do("tab Account");
        phone.Tap("Delete account");
        // The entry's number is read from the screen, and a different email is typed into it.
        phone.Do("type " + Regex.Match(phone.Screen, @"\[(\d+)\] obbezoentry").Groups[1].Value + " wrong@example.com");
        Assert.Contains("This email address does not match your account.", phone.Tap("[Delete account]"));

        phone.Do("type " + Regex.Match(phone.Screen, @"\[(\d+)\] obbezoentry").Groups[1].Value + " rider@example.com");
        phone.Tap("[Delete account]");
        Assert.IsType<AccountDeletedPage>(phone.Page);
        phone.Tap("Continue");

        Assert.IsType<IdentityPage>(phone.Page);
        phone.Tap("Log in");
        phone.Do("alert rider@example.com");
        // Signing in with the deleted account leaves the app on the identity page.
        Assert.IsType<IdentityPage>(phone.Page);
    }

    [Fact]
    public void AnUnsupportedVersionOnlyShowsTheUpdateRequiredPage()
    {
        var phone = PhoneSession.Start(Onboarded, "OBBEZO_APP_VERSION=0.9.0");

        Assert.IsType<UpdateRequiredPage>(phone.Page);
        // Back does not leave the update-required page.
        phone.Do("back");
        Assert.IsType<UpdateRequiredPage>(phone.Page);
    }

    [Fact]
    public void TheUpdateReminderHandsOverToTheStoreOnce()
    {
        var seed = Path.GetTempFileName();
        // Copies the built-in seed with the update reminder switched on. The swap depends on the
        // seed's exact text; if it is absent, nothing is replaced and the reminder stays off.
        using (var builtIn = new StreamReader(typeof(StandInBackend).Assembly.GetManifestResourceStream("seed.json")!))
            File.WriteAllText(seed, builtIn.ReadToEnd().Replace("\"showAppUpdateReminder\": false", "\"showAppUpdateReminder\": true"));
        var shown = new List<string>();
        Action<string> show = shown.Add;
        System.Environment.SetEnvironmentVariable("OBBEZO_SEED", seed);
        Essentials.Shown += show;
        // The finally block removes the handler and the variable again, so later tests in the
        // collection start with the normal seed.
        try
        {
            var phone = SignedIn();
            phone.Tap("Expense claim");
            phone.Do("back");
        }
        finally
        {
            Essentials.Shown -= show;
            System.Environment.SetEnvironmentVariable("OBBEZO_SEED", null);
        }

        // Exactly one hand-off is recorded, and it carries this text.
        Assert.Single(shown, "Google Play shows the update of the app");
    }

    [Fact]
    public void ChangedTermsPrivacyAndWhatsNewShowInTurnAndNotAtTheNextStart()
    {
        var data = "OBBEZO_DATA=" + Directory.CreateTempSubdirectory().FullName;
        var phone = SignedIn(data);
        Assert.Contains("Our terms and conditions have changed", phone.Screen);
        // Tap returns the screen, so dismissing the terms notice shows the privacy notice next.
        Assert.Contains("Our privacy statement has changed", phone.Tap("OK"));
        phone.Tap("OK");
        Assert.IsType<WhatsNewPage>(phone.Page);
        phone.Tap("Next");
        Assert.IsType<TripsPage>(phone.Page);

        // The second start reuses the same data and back office and goes straight to the trips
        // page, so the accepted documents and What's new do not show again.
        var next = PhoneSession.Start(null, data, "OBBEZO_BACKEND=" + phone.Backend);
        Assert.IsType<TripsPage>(next.Page);
    }

    [Fact]
    public void DisruptionBannerShowsTheNoticeActiveNowForTheApp()
    {
        var phone = SignedIn();
        phone.Tap("OK");
        phone.Tap("OK");
        phone.Tap("Next");
        var screen = phone.Do("tab My cards");

        Assert.IsType<MyCardsPage>(phone.Page);
        Assert.Matches("(lijn|line) 12", screen);
        // Other notices in the seed do not appear in the banner.
        Assert.DoesNotMatch("(Lijn|Line) 4|zelfservice", screen);
    }

    [Fact]
    public void AnUnsupportedVersionComesBeforeTheSignedInStart()
    {
        var data = "OBBEZO_DATA=" + Directory.CreateTempSubdirectory().FullName;
        var phone = SignedIn(data);

        // Started again with an old version, the app opens the update-required page even though a
        // signed-in session is stored.
        Assert.IsType<UpdateRequiredPage>(PhoneSession.Start(null, data, "OBBEZO_BACKEND=" + phone.Backend, "OBBEZO_APP_VERSION=0.9.0").Page);
    }

    [Fact]
    public void APrivacyUpdateAloneOpensTheChainAndLeadsToWhatsNew()
    {
        var phone = PhoneSession.Start(Onboarded);
        // The terms update is accepted through the back office before sign-in, so only the privacy
        // change is left to open the chain.
        BackOffice(phone, "rider@example.com", HttpMethod.Put, "api/app-config/document-updates/TermsAndConditions-2025-1").EnsureSuccessStatusCode();

        phone.Tap("Log in");
        Assert.Contains("Our privacy statement has changed", phone.Do("alert rider@example.com"));
        phone.Tap("OK");
        Assert.IsType<WhatsNewPage>(phone.Page);
    }
}
