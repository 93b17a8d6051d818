using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Maui.Storage;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>See my trips, trip details, correct a trip; the seed account signed in on the Trips tab.</summary>
[Collection(PhoneCollection.Name)]
public class TripsTests
{
    private static PhoneSession SignedIn() => PhoneSession.Start(() => Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true)).SignIn();

    private static int Trips(string screen) => screen.Split('\n').Count(l => l.EndsWith("] item"));

    [Fact]
    public void TheTripsOfTheSelectedCardLoadPageByPageAndFollowTheChips()
    {
        var phone = SignedIn();
        Assert.Equal(10, Trips(phone.Screen));
        Assert.Equal(13, Trips(phone.Do("scroll 1")));
        Assert.Equal(13, Trips(phone.Do("scroll 1")));

        // The second chip is the seed account's OV-pas, with three trips.
        Assert.Equal(3, Trips(phone.Do("tap 2")));

        // A linked OV-pas whose only trip is still in progress lists no trips (the empty state) and shows that trip as its message.
        phone.Do("tab My cards");
        phone.Tap("Add card");
        phone.Do("tap 4");
        phone.Do("type 3 XE5N2PC");
        phone.Do("type 4 K7M3");
        phone.Tap("Add OV-pas");
        while (!phone.Screen.Contains("[Go to the app]"))
        {
            phone.Tap("Skip");
        }

        phone.Tap("Go to the app");
        var empty = phone.Do("tab Travel");
        Assert.Contains("travels_empty_state", empty);
        Assert.Equal(0, Trips(empty));
        Assert.Contains("Checked in", empty);
    }

    [Fact]
    public void TheBlockedCardsMessageOnTheTravelTabOpensTheDebtPages()
    {
        var phone = SignedIn();
        Assert.Contains("€4 still to pay", phone.Tap("Your card has been blocked"));
        Assert.IsType<BlockedPaymentCardDebtCausePage>(phone.Page);
    }

    [Fact]
    public void ATripMissingItsCheckOutIsCorrectedToAChosenStop()
    {
        var phone = SignedIn();
        var details = phone.Tap("] item");
        Assert.IsType<TripDetailsPage>(phone.Page);
        Assert.Contains("Check-out missing", details);
        phone.Tap("Correct trip");
        phone.Tap("Start");
        phone.Tap("Search for a stop");
        phone.Tap("] item");
        phone.Tap("Continue with this stop");

        // A correction that can't be sent shows its error on the page, which stays.
        phone.Do("offline");
        Assert.Contains(AppResources.Wizard_Correction_TripCorrectionConfirmationPage_Errors_TechnicalError, phone.Tap("Confirm correction"));
        Assert.IsType<TripCorrectionConfirmationPage>(phone.Page);
        phone.Do("online");
        Assert.Contains("You can correct a trip 1 more time for now.", phone.Tap("Confirm correction"));
        Assert.IsType<TripCorrectionCompletedPage>(phone.Page);

        // Closing the wizard loads the trip again, and the Trips tab shows it corrected.
        Assert.Contains("This trip has already been corrected.", phone.Tap("Close"));
        var corrected = phone.Do("back").Split("] item")[1];
        Assert.DoesNotContain("Check-out missing", corrected);
        Assert.Contains("Beurs", corrected);
    }
}
