/*
 * Tests settling a blocked bank card's debt from My cards, and the blocked state after an expired
 * payment term. The first test pays through the scripted browser and checks that the card is no
 * longer shown as blocked. It then sends a bad-debt push for the same card and expects the no-debt
 * page. The second test signs in as another seed account whose payment term has run out.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Maui.Storage;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>Settle the debt of the seed account's Bankpas (€4, one trip without a check-out).</summary>
[Collection(PhoneCollection.Name)]
public class DebtTests
{
    [Fact]
    public void SettleDebt_PaidUnblocksTheCardAndLeavesNoDebt()
    {
        var phone = PhoneSession.Start();
        // Screen is read for its effect only; the value is discarded.
        _ = phone.Screen;
        foreach (var command in new[] { "tap 1", "tap 2", "alert Allow" })
            phone.Do(command);
        phone.SignIn().Do("tab My cards");

        var cause = phone.Tap("Your card has been blocked");
        Assert.IsType<BlockedPaymentCardDebtCausePage>(phone.Page);
        Assert.Contains("€4 still to pay", cause);
        phone.Tap("[Pay now]");
        phone.Tap("iDEAL");
        phone.Do("browser complete");
        phone.Tap("[Done]");
        Assert.IsType<SettleDebtCompletedExtraInformationPage>(phone.Page);
        var cards = phone.Tap("[Back to the app]");
        Assert.DoesNotContain("Your card has been blocked", cards);
        Assert.Contains(AppResources.SettleDebtCompletedExtraInformationPage_ContentTitle, cards);

        // After payment, a BadDebtBlocked push for the paid card must open NoDebtPage rather than
        // the debt cause page.
        phone.Do("push BadDebtBlocked {\"Xbot\":\"b0000000-0000-0000-0000-000000000001\",\"TokenName\":\"Bankpas\"}");
        Assert.IsType<NoDebtPage>(phone.Page);
    }

    [Fact]
    public void AnExpiredPaymentTermLeadsToTheBlockedPaymentActionPage()
    {
        // Onboarding is marked done through preferences, so sign-in follows directly on start.
        var phone = PhoneSession.Start(() => Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true)).SignIn("other@example.com");
        Assert.Contains("The payment term has expired.", phone.Do("tab My cards"));

        phone.Tap("Your card has been blocked");
        Assert.IsType<BlockedPaymentActionPage>(phone.Page);
    }
}
