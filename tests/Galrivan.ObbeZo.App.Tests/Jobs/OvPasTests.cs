/*
 * End-to-end OV-pas scenarios run through a headless PhoneSession: linking a card by its tag,
 * ordering a digital or a physical card, and cancelling one. Each test starts a session with
 * onboarding marked done, signs in, then taps, types and reads the screen text, checking both the
 * text and the page type it reaches. Two tests reach into Forms.Startup.ServiceProvider in the
 * middle of a session to end a card or set feature flags, then let a refresh or the next tap show
 * the effect. The class is in the phone collection, so xUnit runs it one test at a time with the
 * other phone tests.
 */
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.CancelOvPas;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Storage;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>Link an OV-pas the back office knows, order a digital OV-pas into the wallet, cancel an OV-pas.</summary>
[Collection(PhoneCollection.Name)]
public class OvPasTests
{
    /// <summary>
    /// Builds on MyCards and leaves the phone on the first page of the add-card flow.
    /// </summary>
    private static PhoneSession AddCard()
    {
        var phone = MyCards();
        phone.Tap("Add card");
        return phone;
    }

    /// <summary>
    /// The Start callback stores the onboarding flag, so the session skips onboarding before
    /// signing in. Passing the screen as the message prints it if the button is missing.
    /// </summary>
    private static PhoneSession MyCards()
    {
        var phone = PhoneSession.Start(() => Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true)).SignIn();
        var cards = phone.Do("tab My cards");
        // Passing the screen text as the assert message makes a failure show the whole screen.
        Assert.True(cards.Contains("[Add card]"), cards);
        return phone;
    }

    [Fact]
    public void LinkAKnownOvPasAfterAnUnknownOne()
    {
        var phone = AddCard();
        phone.Do("tap 4");
        phone.Do("type 3 ACDE,FG");
        phone.Do("type 4 K7M3");
        // The comma makes the tag malformed, so the form reports the expected format instead of
        // looking the card up.
        Assert.Contains("Enter the 7 characters of the card number", phone.Tap("Add OV-pas"));

        phone.Do("type 3 ZZZZZZZ");
        // Seven allowed characters pass the format check, but no card has this tag.
        Assert.Contains("We can't find an OV-pas", phone.Tap("Add OV-pas"));

        // The known tag typed in lowercase still links, and the flow goes on to naming the card.
        phone.Do("type 3 xe5n2pc");
        phone.Tap("Add OV-pas");

        Assert.IsType<PaymentCardPersonalizeNamePage>(phone.Page);
    }

    [Fact]
    public void OrderADigitalOvPasIntoTheWallet()
    {
        var phone = AddCard();
        phone.Do("tap 5");
        phone.Do("tap 3");
        phone.Tap("Next");
        phone.Do("type 6 10");
        phone.Tap("Add €10 balance");
        phone.Tap("Pay €10,00");
        phone.Do("tap 3");
        Assert.Contains("Payment successful", phone.Do("browser complete"));
        phone.Tap("Done");
        Assert.IsType<OvPasAddToWalletPage>(phone.Page);
        phone.Do("tap 2");

        Assert.Contains("Google Wallet: add the OV-pas (16 characters", phone.Screen);
        // Accepting the wallet alert starts the wait after which the close button appears.
        phone.Do("alert Add");
        // The close button shows 5 seconds after the wallet was asked.
        Assert.Contains("[Close]", phone.Do("wait 6"));
        phone.Tap("Close");

        Assert.IsType<MyCardsPage>(phone.Page);
        // Both cards are listed, the existing one first.
        Assert.Contains("  OV-pas\n  Digital OV-pas", phone.Screen);
    }

    [Fact]
    public void CancelAnOvPasByItsBalance()
    {
        var phone = MyCards();
        phone.Tap("Mijn OV-pas");
        // The first card has a positive balance, so cancelling first asks for a withdrawal.
        Assert.Contains("Withdraw your balance first", phone.Tap("Cancel your OV-pas?"));
        Assert.IsType<CancelOvPasPagePositiveBalance>(phone.Page);
        Assert.Contains("Withdraw balance", phone.Tap("Next"));
        phone.Tap("Cancel");

        // The digital OV-pas is €15 short: topped up to €0, its open trip still stops the cancellation.
        phone.Tap("Digitale OV-pas");
        Assert.Contains("Recharge your balance first", phone.Tap("Cancel your OV-pas?"));
        Assert.IsType<CancelOvPasPageNegativeBalance>(phone.Page);
        phone.Tap("Next");
        phone.Do("type 6 15");
        phone.Tap("Pay €15");
        phone.Do("tap 3");
        phone.Do("browser complete");
        phone.Tap("Done");
        phone.Tap("Done");
        phone.Tap("Cancel your OV-pas?");
        phone.Tap("Cancel OV-pas");

        // Even after the top-up, the last step refuses and reports the open check-in.
        Assert.Contains("You are still checked in with this OV-pas.", phone.Do("alert Cancel OV-pas"));
    }

    [Fact]
    public void ACancelledOvPasReadsAsEndedOnMyCards()
    {
        var phone = MyCards();
        phone.Tap("Mijn OV-pas");
        // Ended as the cancel wizard ends it (its balance would first be withdrawn).
        var xtat = Forms.Startup.ServiceProvider.GetRequiredService<ITransitAccounts>().SelectedPaymentCard.Xtat;
        // The end request runs on the thread pool and is waited for, so the back office has ended
        // the card before the screen is refreshed.
        Task.Run(() => Forms.Startup.ServiceProvider.GetRequiredService<IOvPas>().EndTokenOrderAsync(new EndTokenRequest { Xtat = xtat, EndTokenReason = EndTokenReason.REQUESTED_BY_CARDHOLDER })).Wait();

        // After the reload, the cancelled notice replaces the balance warning and the recharge and
        // cancel buttons.
        var screen = phone.Do("refresh");
        Assert.Contains("This OV-pas has been cancelled.", screen);
        Assert.DoesNotContain("Your balance is too low", screen);
        Assert.DoesNotContain("[Recharge balance]", screen);
        Assert.DoesNotContain("[Cancel your OV-pas?]", screen);
    }

    [Fact]
    public void OrderAPhysicalOvPasWithItsAddress()
    {
        var phone = AddCard();
        phone.Do("tap 5");
        phone.Do("tap 5");
        phone.Tap("Next");
        // An empty address form is refused as a whole.
        Assert.Contains("Not all fields have been filled in correctly.", phone.Tap("Next"));
        phone.Do("type 3 J.P.");
        phone.Do("type 5 Jansen");
        phone.Do("type 7 12");
        // Entering the postcode after the house number looks up the street.
        Assert.Contains("Coolsingel", phone.Do("type 6 3011AD"));
        phone.Tap("Next");
        phone.Do("type 3 Jan");
        phone.Tap("Continue");
        phone.Do("type 6 10");
        phone.Tap("Add €10 balance");
        Assert.Contains("Coolsingel 12, 3011AD, Rotterdam", phone.Screen);
        // The payment-method page shows what is charged: the OV-pas and its balance.
        Assert.Contains("Amount to pay: €17,50", phone.Tap("Pay €17,50"));
        phone.Do("tap 3");
        Assert.Contains("€17,50", phone.Do("browser complete"));
        phone.Tap("Done");

        Assert.IsType<BuyPhysicalOvPasCompletedPage>(phone.Page);
    }

    [Fact]
    public void WithoutPhysicalOrdersOrInitialBalanceTheOrderStartsAtTheDigitalOverview()
    {
        var phone = AddCard();
        // The flags change while the add-card page is already shown, so they apply to the next
        // tap. With physical ordering off, the choice page is skipped.
        Forms.Startup.ServiceProvider.GetRequiredService<IFeatureFlagService>().InitializeFeatureFlagsAsync(
        [
            new FeatureFlagsResponseData { Key = nameof(FeatureFlags.RequestDigitalGoogleOVpasEnabled), Enabled = true },
            new FeatureFlagsResponseData { Key = nameof(FeatureFlags.RequestPhysicalOVpasEnabled), Enabled = false },
        ]);

        phone.Do("tap 5");

        Assert.IsType<DigitalOvPasOverviewPage>(phone.Page);
    }
}
