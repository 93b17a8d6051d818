/*
 * Tests topping up and withdrawing a transit card's balance through the simulated phone, plus the
 * amount limits of ChangeBalanceViewModel. OnTheOvPas answers the first screens with two taps and
 * a permission, signs in and opens the card on My cards. OnTheBankDetails continues into the
 * withdrawal wizard with an amount and the holder's name filled in. Payments run through the
 * scripted browser, where fill, complete and cancel choose the outcome. Amounts are asserted as
 * shown text with a decimal comma, starting from the seed balance of €12,50.
 */
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.RechargeBalance;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.WithdrawBalance;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Tests.Phone;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>Top up and withdraw the balance of the seed account's OV-pas (€12,50).</summary>
[Collection(PhoneCollection.Name)]
public class BalanceTests
{
    private static PhoneSession OnTheOvPas()
    {
        var phone = PhoneSession.Start();
        // Screen is read for its effect only; the value is discarded.
        _ = phone.Screen;
        foreach (var command in new[] { "tap 1", "tap 2", "alert Allow" })
            phone.Do(command);
        phone.SignIn().Do("tab My cards");
        phone.Tap("Mijn OV-pas");
        return phone;
    }

    [Fact]
    public void TopUp_AFixedAmountPaidShowsTheNewBalance()
    {
        var phone = OnTheOvPas();
        phone.Tap("[Recharge balance]");
        // Option 4 must turn the pay button into €20, tying that option to the amount.
        Assert.Contains("[Pay €20]", phone.Do("tap 4"));
        phone.Tap("[Pay €20]");
        phone.Do("tap 5"); // Visa; the payment shows the brand of the card number entered on the provider's page
        phone.Do("browser fill cardNumber=5555 5555 5555 4444");

        // €12,50 plus €20 gives €32,50, shown first on the recharge result and then on the card.
        Assert.Contains("Payment method\nMastercard", phone.Do("browser complete"));
        Assert.IsType<PaymentCompletedPage>(phone.Page);
        Assert.Contains("Your new balance is €32,50", phone.Tap("[Done]"));
        Assert.IsType<ShowRechargedBalancePage>(phone.Page);
        Assert.Contains("Balance €32,50", phone.Tap("[Done]"));
    }

    [Fact]
    public void TopUp_CancelledOffersTryAgain()
    {
        var phone = OnTheOvPas();
        phone.Tap("[Recharge balance]");
        // Field 6 takes a free amount; 25 turns the button into Pay €25.
        phone.Do("type 6 25");
        phone.Tap("[Pay €25]");
        phone.Do("tap 5");

        // Cancelling in the browser ends the payment unsuccessfully, and the result page offers
        // Try again.
        Assert.Contains("[Try again]", phone.Do("browser cancel"));
        Assert.IsType<PaymentNotSuccessfulPage>(phone.Page);
    }

    [Fact]
    public void TopUp_APendingPaymentIsCheckedAgain()
    {
        var phone = OnTheOvPas();
        phone.Tap("[Recharge balance]");
        phone.Do("type 6 25");
        phone.Tap("[Pay €25]");
        phone.Do("tap 3");
        // confirm=later leaves the payment pending, so completing lands on the not-yet-completed
        // page; Check payment then finds it completed.
        phone.Do("browser fill confirm=later");
        phone.Do("browser complete");
        Assert.IsType<PaymentNotYetCompletedPage>(phone.Page);

        phone.Tap("[Check payment]");
        Assert.IsType<PaymentCompletedPage>(phone.Page);
    }

    private static PhoneSession OnTheBankDetails(string amount)
    {
        var phone = OnTheOvPas();
        phone.Tap("[Withdraw balance]");
        // The amount is typed with a point ("7.25") although it is shown with a comma; field 3 of
        // the next page holds the account holder's name.
        phone.Do("type 5 " + amount);
        phone.Tap("[Next]");
        phone.Do("type 3 P. de Boer");
        return phone;
    }

    [Fact]
    public void Withdraw_AnAmountIsPaidOutLoweringTheBalanceAndListedUnderPayments()
    {
        var phone = OnTheBankDetails("7.25");
        phone.Do("type 4 91 ABNA 0417 1643 00");

        // €12,50 minus €7,25 leaves €5,25, and the withdrawal then appears in the payments list.
        Assert.Contains("We will transfer €7,25 to your bank account within 5 working days.", phone.Tap("[Withdraw balance]"));
        Assert.IsType<WithdrawBalanceCompletedPage>(phone.Page);
        Assert.Contains("Balance €5,25", phone.Tap("[Close]"));
        Assert.Matches(@"Withdrawal\s+€7,25", phone.Tap("[View payments]"));
    }

    [Fact]
    public void Withdraw_AnInvalidIbanAndTheBackOfficesRefusalKeepTheBankDetailsWithTheirTexts()
    {
        var phone = OnTheBankDetails("10");
        phone.Do("type 4 91 ABNA 0417 1643 01");
        // The app catches the refused IBAN with its own text, and the details page stays open for
        // correction.
        Assert.Contains("This is not a valid IBAN. Check the account number.", phone.Tap("[Withdraw balance]"));

        // Meanwhile €5 of the €12,50 is withdrawn on another phone of the account: €10 is more than the balance.
        phone.Do("type 4 91 ABNA 0417 1643 00");
        // Withdraws 500 cents for the same card directly at the back office as the signed-in
        // account, leaving €7,50. The €10 request is then refused by the back office, and its text
        // appears on the same details page.
        AccessTests.BackOffice(phone, "rider@example.com", HttpMethod.Post, "api/tokens/b0000000-0000-0000-0000-000000000002/withdraw-balance",
            new { Amount = 500, Iban = "NL91ABNA0417164300", Name = "P. de Boer" }).EnsureSuccessStatusCode();
        Assert.Contains("You can't withdraw more than your balance.", phone.Tap("[Withdraw balance]"));
        Assert.IsType<WithdrawBalanceEnterDetailsPage>(phone.Page);
    }

    [Fact]
    public void AmountLimits_RechargeStaysWithinTheMaximumBalanceAndADebtRaisesTheMinimum()
    {
        // As the test's name implies, a balance of €125 against a €150 maximum makes a €40 top-up
        // invalid once focus is lost. Only the preset amounts 10 and 20 still fit.
        var recharge = new ChangeBalanceViewModel(Money.FromCents(500), Money.FromCents(15000), Money.FromCents(15000), Money.FromCents(12500), ChangeBalanceMode.Recharge)
            { AmountChangedCommand = new Command(() => { }) };
        recharge.RadioInputValue = "40";
        recharge.CurrencyEntryViewModel.OnValidate(recharge.SelectedAmount, Galrivan.ObbeZo.App.Implementation.ViewModels.Controls.ValidationMoments.FocusLost);
        Assert.True(recharge.IsInvalid);
        Assert.Equal(new[] { "10", "20" }, recharge.RadioButtonAmountObjects.Select(r => r.Value));

        // A balance of minus €15 raises the minimum top-up to €15, and the presets shift to 20 and
        // 50.
        var debt = new ChangeBalanceViewModel(Money.FromCents(500), Money.FromCents(15000), Money.FromCents(15000), Money.FromCents(-1500), ChangeBalanceMode.Recharge)
            { AmountChangedCommand = new Command(() => { }) };
        Assert.Equal(15m, debt.CurrencyEntryViewModel.MinValue);
        Assert.Equal(new[] { "20", "50" }, debt.RadioButtonAmountObjects.Select(r => r.Value));
    }
}
