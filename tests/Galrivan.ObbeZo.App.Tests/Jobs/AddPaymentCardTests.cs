/*
 * Drives the add-card wizard end to end through a simulated phone, and checks a few redirect and
 * validation services directly. Two helpers start a session with onboarding marked complete, sign
 * in, open My cards and tap Add card. The second helper then goes on to one bank's account-number
 * page. Each test sends text commands (tap by number, type into a numbered field, browser fill or
 * complete, alert) and asserts on the returned screen text or the current page type. The class
 * belongs to the phone collection, so xUnit runs its tests one after another rather than in
 * parallel.
 */
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Storage;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>Add a payment card, from My cards through the bank's wizard to the card on My cards.</summary>
[Collection(PhoneCollection.Name)]
public class AddPaymentCardTests
{
    /// <summary>Signed in as the seed's rider, on the first page of the add-card wizard.</summary>
    private static PhoneSession OnCardsOverview()
    {
        // The delegate runs before the app starts and sets the onboarding preference, so the
        // session begins past onboarding. The helpers in the other files instead answer the first
        // screens with taps and an alert.
        var phone = PhoneSession.Start(() => Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true));
        phone.SignIn();
        phone.Do("tab My cards");
        phone.Tap("Add card");
        return phone;
    }

    /// <summary>On the page for an ABN AMRO card's account number.</summary>
    private static PhoneSession OnAbnAmroAccountNumberPage()
    {
        var phone = OnCardsOverview();
        // Numbered taps pick options by their position on the screen; the trailing comments say
        // what each number chooses here.
        phone.Do("tap 2"); // Debit card
        phone.Tap("ABN AMRO");
        phone.Do("tap 3"); // A physical bank card
        // Answers the question whether the card has been travelled with; the trip-payment test
        // takes the other answer at this step.
        phone.Tap("No, not yet");
        phone.Tap("I have found it");
        return phone;
    }

    [Fact]
    public void CardNumberFromTheSecurityGatewayAddsTheCardAndMyCardsShowsIt()
    {
        var phone = OnCardsOverview();
        phone.Do("tap 2"); // Debit card
        phone.Tap("bunq");
        phone.Do("tap 3"); // A physical bunq card
        phone.Tap("I have found it");
        // Fills the gateway page's cardNumber field. Completing returns the next screen, whose
        // text must confirm that the card was added.
        phone.Do("browser fill cardNumber=4111 1111 1111 1111");
        Assert.Contains("Your card has been added", phone.Do("browser complete"));

        phone.Tap("Next");
        // Types the card's name into field 3; the final assertion looks for this name on My cards.
        phone.Do("type 3 Reiskaart");
        phone.Tap("Next");
        // Further steps are passed unchanged before Go to the app returns to My cards.
        phone.Tap("Next");
        var myCards = phone.Tap("Go to the app");

        Assert.Contains("MyCardsPage", myCards);
        Assert.Contains("Reiskaart", myCards);
    }

    [Fact]
    public void AccountNumberIsCheckedOnThePageThenTheValidationPaymentAddsTheCardProvisionally()
    {
        var phone = OnAbnAmroAccountNumberPage();
        // The page itself refuses this first account number before any payment starts. A second
        // number that differs only in its last digit is then accepted.
        phone.Do("type 3 91ABNA0417164301");
        // Field 4 holds the card sequence number; 123 lies inside the 1 to 9999 range tested
        // below, so only the account number can cause the refusal.
        phone.Do("type 4 123");
        Assert.Contains("can't be added this way", phone.Tap("Continue to payment"));

        phone.Do("type 3 91ABNA0417164300");
        phone.Tap("Continue to payment");
        // The alert must be confirmed before the validation payment opens in the browser.
        // Completing it lands on the binding completed page with a 14-day provisional period.
        phone.Do("alert Continue to payment");
        var completed = phone.Do("browser complete");

        Assert.Contains("IbanBindingCompletedPage", completed);
        Assert.Contains("provisionally for 14 days", completed);
    }

    [Fact]
    public void AccountNumberOfAnotherAccountsCardLeadsToTheAlreadyKnownPage()
    {
        var phone = OnAbnAmroAccountNumberPage();
        // As the test's name says, this account number belongs to another account's card. The
        // already-known page is asserted straight after the alert, with no browser step.
        phone.Do("type 3 02ABNA0123456789");
        phone.Do("type 4 123");
        phone.Tap("Continue to payment");
        phone.Do("alert Continue to payment");

        Assert.IsType<IbanCsnAlreadyKnownPage>(phone.Page);
    }

    [Fact]
    public void RegioBankAccountNumberShowsTheCardNumberRuleThenAddsTheCard()
    {
        var phone = OnCardsOverview();
        phone.Do("tap 2"); // Debit card
        phone.Tap("RegioBank");
        phone.Do("tap 3"); // A physical bank card
        phone.Do("tap 6"); // V PAY
        phone.Tap("No, not yet");
        phone.Tap("I have found it");
        phone.Do("type 3 32RBRB0123456789");
        // A sequence number of 0 gets the 1-to-4-digit message; 5 is then accepted, and this
        // bank's redirect alert has its own button text.
        phone.Do("type 4 0");
        Assert.Contains("Enter a valid number of 1 to 4 digits", phone.Tap("Continue to payment"));

        phone.Do("type 4 5");
        phone.Tap("Continue to payment");
        phone.Do("alert Continue to RegioBank");

        Assert.Contains("IbanBindingCompletedPage", phone.Do("browser complete"));
    }

    [Fact]
    public void TripPaymentFindsTheCardAndAnUnknownOneNamesTheBackOfficesTerm()
    {
        var phone = OnCardsOverview();
        phone.Do("tap 2"); // Debit card
        phone.Tap("ABN AMRO");
        phone.Do("tap 3"); // A physical bank card
        phone.Tap("Yes, I have travelled with it");
        phone.Tap("I found the payment");
        // Field 4 takes the payment's reference and field 5 its amount. An unknown reference names
        // the back office's term of up to 3 days, while a known one continues to the medium-type
        // step.
        phone.Do("type 4 ABCDEF12345678");
        phone.Do("type 5 2.45");
        Assert.Contains("up to 3 days after the payment", phone.Tap("Add card"));

        phone.Do("type 4 F00D4111AB2468");
        Assert.Contains("PaymentCardPersonalizationMediumTypePage", phone.Tap("Add card"));
    }

    [Fact]
    public void EachBankAndCardKindLeadsToItsOwnNextPage()
    {
        var phone = OnCardsOverview();
        phone.Do("tap 2"); // Debit card
        // tap 3 / tap 4: a physical / digital card; the logos are listed Visa, Mastercard, (V PAY,) Maestro from tap 3.
        string Route(string bank, params string[] answers)
        {
            // Route taps the bank, then replays each answer: entries starting with "tap " are sent
            // as commands and the rest are tapped by label. It records the page reached, then
            // presses back until ChooseBankPage is on top again, so every call starts from the
            // same bank list.
            phone.Tap(bank);
            foreach (var answer in answers)
            {
                if (answer.StartsWith("tap "))
                    phone.Do(answer);
                else
                    phone.Tap(answer);
            }
            // The name must be read before going back, because the back loop changes phone.Page.
            var page = phone.Page.GetType().Name;
            while (phone.Page.GetType().Name != "ChooseBankPage")
                phone.Do("back");
            return page;
        }

        // For the same bank, the logo option decides the route. For example, one bank with tap 3
        // leads to a card-number page, and with tap 5 to an account-number page.
        Assert.Equal("HaveYouTraveledWithPaymentCardPage", Route("ABN AMRO", "tap 3"));
        Assert.Equal("FindCardYouWantToLinkPage", Route("bunq", "tap 3"));
        Assert.Equal("FindCardYouWantToLinkPage", Route("Jalrevik", "tap 3"));
        Assert.Equal("FindCardYouWantToLinkPage", Route("Milaria", "tap 3"));
        Assert.Equal("FindCardYouWantToAddPageIng", Route("ING", "tap 3", "No, not yet"));
        Assert.Equal("FindAsnPanCardYouWantToLinkPage", Route("ASN Bank", "tap 3", "tap 3"));
        Assert.Equal("FindAsnIbanCardYouWantToLinkPage", Route("ASN Bank", "tap 3", "tap 5", "No, not yet"));
        Assert.Equal("FindRabobankIbanCardYouWantToLinkPage", Route("Rabobank", "tap 3", "tap 5", "No, not yet"));
        Assert.Equal("FindRegioBankIbanCardYouWantToLinkPage", Route("RegioBank", "tap 3", "tap 6", "No, not yet"));
        Assert.Equal("FindSnsIbanCardYouWantToLinkPage", Route("SNS", "tap 3", "tap 5", "No, not yet"));
        // For the catch-all bank, an unfound physical card leads to tap instructions, while a
        // digital card splits on the travelled-with answer: No goes to a first-travel page and Yes
        // to the payment lookup.
        Assert.Equal("PaymentCardInstructionTapPage", Route("Other", "tap 3", "No, I can't find it", "No, not yet"));
        Assert.Equal("TravelWithDigitalPaymentCardFirstPage", Route("Other", "tap 4", "No"));
        Assert.Equal("PaymentCardLookupPaymentPage", Route("Other", "tap 4", "Yes"));
    }

    [Fact]
    public void SecurityGatewayAnswersLeadToTheirPages()
    {
        var phone = OnCardsOverview();
        phone.Do("tap 2"); // Debit card
        phone.Tap("bunq");
        phone.Do("tap 3"); // A physical bunq card
        phone.Tap("I have found it");
        // This card number completes as a card that is already added.
        phone.Do("browser fill cardNumber=5413330089020011");
        Assert.Contains("CardAlreadyAddedPage", phone.Do("browser complete"));

        // The handler is then called directly with two failure shapes: no reference with a refusal
        // code, and an unknown reference with no code. The Redirect pages are collected in order
        // and must be exactly the two failure pages.
        var gateway = Startup.ServiceProvider.GetRequiredService<ISecurityGatewayRedirectService>();
        var pages = new List<RedirectPage>();
        gateway.Redirect += (_, e) => pages.Add(e.Page);
        // Each call runs on a pool thread, and Wait blocks until it ends, so the two redirects are
        // recorded in call order.
        Task.Run(() => gateway.HandlePanBindingAsync(null, "CardRefused")).Wait();
        Task.Run(() => gateway.HandlePanBindingAsync("UNKNOWN", null)).Wait();

        Assert.Equal([RedirectPage.PanBindingFailed, RedirectPage.PanBindingFailedTryAnotherMethod], pages);
    }

    [Fact]
    public void CardSequenceNumberRunsFromOneTo9999()
    {
        // Starts a session only so that Startup.ServiceProvider is built; no screen is used.
        PhoneSession.Start();
        bool Invalid(string csn)
        {
            // The account number set here is the one the page refuses, so StartPaymentCommand
            // always stops at validation (ErrorMessage is set), and InvalidCsn gives the
            // sequence-number verdict alone.
            var page = Startup.ServiceProvider.GetRequiredService<BindTokenByIbanPageViewModel>();
            page.IbanEntryViewModel.Iban = "91ABNA0417164301";
            page.Csn = csn;
            page.StartPaymentCommand.Execute(null);
            Assert.NotNull(page.IbanEntryViewModel.ErrorMessage);
            return page.InvalidCsn;
        }

        // The edges: 1 and 9999 pass, 0 and 10000 fall just outside, and a digit string containing
        // a letter fails.
        Assert.False(Invalid("1"));
        Assert.False(Invalid("9999"));
        Assert.True(Invalid("0"));
        Assert.True(Invalid("10000"));
        Assert.True(Invalid("12a"));
    }

    [Theory]
    [InlineData(TransactionReason.BindTokenByIban, TransactionStatus.Success, RedirectPage.IbanBindingCompleted)]
    [InlineData(TransactionReason.BindTokenByIban, TransactionStatus.Canceled, RedirectPage.IbanBindingFailed)]
    [InlineData(TransactionReason.TopUp, TransactionStatus.Success, RedirectPage.PaymentCompleted)]
    [InlineData(TransactionReason.TopUp, TransactionStatus.Canceled, RedirectPage.PaymentNotSuccessful)]
    [InlineData(TransactionReason.BindTokenByIban, TransactionStatus.Pending, RedirectPage.PaymentNotYetCompleted)]
    public void PaymentLinkBackLeadsToThePageOfItsReasonAndStatus(TransactionReason reason, TransactionStatus status, RedirectPage expected)
    {
        // Built with null dependencies; the test relies on the page choice needing neither of
        // them.
        var redirects = new PaymentRedirectService(null, null);
        // Stays null unless Redirect fires, so a missing event fails the comparison.
        RedirectPage? page = null;
        redirects.Redirect += (_, e) => page = e.Page;

        // A succeeding account binding goes to its completed page and a cancelled one to its
        // failed page. Top-ups map to payment completed or not successful, and a pending binding
        // to not-yet-completed.
        redirects.RedirectToPageByTransaction(Guid.NewGuid(), new TransactionDetails { Reason = reason, Status = status });

        Assert.Equal(expected, page);
    }
}
