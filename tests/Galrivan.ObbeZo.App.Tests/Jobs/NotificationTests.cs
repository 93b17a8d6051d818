/*
 * Tests the notification settings page, the preferences step of the add-card wizard, and what a
 * tapped push notification opens. SignedIn answers the first screens, choosing the given push
 * permission, and signs in. CheckBox finds a card's check box in the screen text under a
 * notification type. Shown captures what the phone prints to the console, where notifications and
 * system actions appear outside the app. The two constants are the seed cards' ids, used in push
 * payloads and to check the selected card.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Forms.Pages.Settings;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>Notification settings (page and add-card wizard) and acting on a tapped push notification.</summary>
[Collection(PhoneCollection.Name)]
public class NotificationTests
{
    private const string Bankpas = "b0000000-0000-0000-0000-000000000001";
    private const string OvPas = "b0000000-0000-0000-0000-000000000002";

    private static PhoneSession SignedIn(string permission = "Allow")
    {
        var phone = PhoneSession.Start();
        _ = phone.Screen;
        // The third answer sets the push permission; "Don't allow" leads to a settings page
        // without the per-card boxes.
        foreach (var command in new[] { "tap 1", "tap 2", "alert " + permission })
            phone.Do(command);
        return phone.SignIn();
    }

    /// <summary>The number of the check box printed for the card under the notification type's title.</summary>
    private static string CheckBox(string screen, string type, string card)
    {
        var lines = screen.Split('\n');
        // The card's name is searched only from the type's title onward, so the same card under an
        // earlier type is skipped. A missing title gives a start of -1, and FindIndex then throws.
        var typeLine = Array.FindIndex(lines, l => l.Trim() == type);
        var cardLine = Array.FindIndex(lines, typeLine, l => l.Trim() == card);
        // Takes the last checkbox line above the card's name. Everything from its second character
        // up to the first ']' is the box's number, so a trimmed "[7] checkbox [x]" gives "7 on".
        var box = lines[..cardLine].Last(l => l.Contains("checkbox")).Trim();
        return box[1..box.IndexOf(']')] + (box.Contains("[x]") ? " on" : " off");
    }

    /// <summary>What the phone shows outside the app (» lines) while the command runs.</summary>
    private static string Shown(PhoneSession phone, string command)
    {
        // Console.Out is swapped only for the one command and restored in finally, so a failing
        // command leaves later output uncaptured.
        var console = Console.Out;
        var shown = new StringWriter();
        Console.SetOut(shown);
        try
        {
            phone.Do(command);
        }
        finally
        {
            Console.SetOut(console);
        }

        return shown.ToString();
    }

    [Fact]
    public void NotificationSettings_ACardTurnedOffIsSavedOnTheBackOfficeAndShownAgain()
    {
        var phone = SignedIn();
        phone.Do("tab Account");
        var screen = phone.Tap("[Notifications]");
        Assert.Contains("switch on", screen);
        var box = CheckBox(screen, "Checked out", "Bankpas");
        Assert.EndsWith(" on", box);

        // The box's number comes before the space; leaving and reopening the page reads the saved
        // settings again.
        phone.Do("tap " + box.Split(' ')[0]);
        phone.Do("back");
        screen = phone.Tap("[Notifications]");

        Assert.IsType<NotificationSettingsPage>(phone.Page);
        Assert.EndsWith(" off", CheckBox(screen, "Checked out", "Bankpas"));
        Assert.EndsWith(" on", CheckBox(screen, "Checked out", "Mijn OV-pas"));
        Assert.EndsWith(" on", CheckBox(screen, "Checked in", "Bankpas"));
    }

    [Fact]
    public void NotificationSettings_ATickThatCantBeSavedComesBackAndThePageSettles()
    {
        var phone = SignedIn();
        phone.Do("tab Account");
        var box = CheckBox(phone.Tap("[Notifications]"), "Checked in", "Bankpas").Split(' ')[0];
        // Going offline makes the save fail. The tap must return within 20 seconds, show the error
        // text and leave the box ticked.
        phone.Do("offline");

        var clock = System.Diagnostics.Stopwatch.StartNew();
        var screen = phone.Do("tap " + box);

        Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "the phone did not settle");
        Assert.Contains(AppResources.NotificationSettingsPage_UpdateNotificationPreferencesError, screen);
        Assert.EndsWith(" on", CheckBox(screen, "Checked in", "Bankpas"));
    }

    [Fact]
    public void NotificationSettings_WithPushPermissionOffTheSwitchLeadsToThePhonesSettings()
    {
        var phone = SignedIn("Don't allow");
        phone.Do("tab My cards");
        var screen = phone.Tap("[Notifications]");
        Assert.Contains("Stay informed", screen);
        Assert.Contains("switch off", screen);
        Assert.DoesNotContain("Checked in", screen);

        // With permission refused, tapping the off switch asks to turn notifications on, and
        // choosing Settings prints a line outside the app.
        Assert.Contains("Turn on notifications?", phone.Tap("switch off"));
        Assert.Contains("notification settings for the app are opened", Shown(phone, "alert Settings"));
    }

    [Fact]
    public void AddCardWizard_SavesTheNewCardsPreferences()
    {
        var phone = SignedIn();
        phone.Do("tab My cards");
        phone.Tap("Add card");
        phone.Do("tap 4");
        // Fields 3 and 4 take the OV-pas's number and a second code; the card is then named Reis.
        phone.Do("type 3 xe5n2pc");
        phone.Do("type 4 K7M3");
        phone.Tap("Add OV-pas");
        phone.Do("type 3 Reis");
        phone.Tap("Next");
        var screen = phone.Tap("Next");

        Assert.IsType<CardNotificationPreferencesPage>(phone.Page);
        Assert.Contains("Notifications for Reis", screen);
        // Option 5 clears one of the two ticks. In NotificationType order, the stored check-in and
        // check-out flags for the new card must read off, then on.
        phone.Do("tap 5");
        phone.Tap("Next");
        Assert.IsType<CardAddedPage>(phone.Page);

        // GetAwaiter().GetResult() blocks the test until the preferences are read.
        var preferences = Startup.ServiceProvider.GetRequiredService<INotifications>().RetrieveNotificationPreferencesAsync().GetAwaiter().GetResult();
        var reis = preferences.TokenDetails.Single(t => t.Personalization?.Name == "Reis").Xbot;
        Assert.Equal([false, true], preferences.Preferences.Where(p => p.NotificationType is NotificationType.Checkin or NotificationType.Checkout)
            .OrderBy(p => p.NotificationType).Select(p => p.Tokens.Single(t => t.Xbot == reis).Enabled));
    }

    [Fact]
    public void PushNotification_EachTypeLeadsToItsTabOrWizardForThatCard()
    {
        var phone = SignedIn();
        phone.Do("tab Account");

        // A check-out push prints a notification titled with the stop, opens the trips tab and
        // selects that card.
        var shown = Shown(phone, $$"""push CheckOut {"Xbot":"{{OvPas}}","TokenName":"Mijn OV-pas","CheckOutLocation":"Blaak","OrganisationName":"RET","Fare":165}""");
        Assert.Contains("notification \"Checked out: Blaak\"", shown);
        Assert.IsType<TripsPage>(phone.Page);
        Assert.Equal(Guid.Parse(OvPas), Startup.ServiceProvider.GetRequiredService<ITransitAccounts>().SelectedPaymentCard.Xbot);

        phone.Do($$"""push LowBalance {"Xbot":"{{OvPas}}","TokenName":"Mijn OV-pas"}""");
        Assert.IsType<MyCardsPage>(phone.Page);

        // A bad-debt push opens the debt cause page and selects the Bankpas.
        phone.Do($$"""push BadDebtBlocked {"Xbot":"{{Bankpas}}","TokenName":"Bankpas","OpenDebt":400}""");
        Assert.IsType<BlockedPaymentCardDebtCausePage>(phone.Page);
        Assert.Equal(Guid.Parse(Bankpas), Startup.ServiceProvider.GetRequiredService<ITransitAccounts>().SelectedPaymentCard.Xbot);

        // A Promotion push prints no notification line and leaves the page unchanged.
        Assert.DoesNotContain("notification", Shown(phone, $$"""push Promotion {"Xbot":"{{OvPas}}"}"""));
        Assert.IsType<BlockedPaymentCardDebtCausePage>(phone.Page);
    }
}
