/*
 * Drives the seed account through paying its blocked card's open amount, then checks the payments
 * list, a receipt's copy-to-clipboard toast, its help page and the trip correction started from a
 * receipt. Each step goes through the shared PhoneSession, which waits until the app is idle
 * before the next step.
 */
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using ObbeZo.Headless;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>The seed Bankpas's payments (four trip payments, then the open amount it pays) and their receipts.</summary>
[Collection(PhoneCollection.Name)]
public class PaymentsTests
{
    [Fact]
    public void Payments_NewestFirstWithReceiptsToCopyExplainAndCorrect()
    {
        // No preference is set before start, so these commands run before SignIn can find the
        // sign-in action.
        var phone = PhoneSession.Start();
        _ = phone.Screen;
        foreach (var command in new[] { "tap 1", "tap 2", "alert Allow" })
            phone.Do(command);
        phone.SignIn().Do("tab My cards");
        phone.Tap("Your card has been blocked");
        phone.Tap("[Pay now]");
        phone.Tap("iDEAL");
        phone.Do("browser complete");
        phone.Tap("[Done]");
        phone.Tap("[Back to the app]");

        var payments = phone.Tap("[View payments]");
        // Passes only if "Open amount" is on screen and comes before "€4,70". If "€4,70" is
        // missing, IndexOf gives -1 and the range check fails.
        Assert.InRange(payments.IndexOf("Open amount"), 0, payments.IndexOf("€4,70"));
        phone.Tap("€4,70");
        Assert.IsType<PaymentReceiptPage>(phone.Page);
        var shown = new List<string>();
        Action<string> show = shown.Add;
        // Shown is subscribed only around the tap and removed in finally, so no handler stays on
        // for later tests in the collection.
        Essentials.Shown += show;
        try
        {
            phone.Tap("5A1B2C3D4E");
        }
        finally
        {
            Essentials.Shown -= show;
        }

        Assert.Contains("toast: Payment reference copied", shown);
        Assert.Equal("5A1B2C3D4E", Clipboard.Default.GetTextAsync().Result);
        phone.Tap("[What is this?]");
        Assert.IsType<PaymentReceiptOverviewHelpPage>(phone.Page);

        // The first back leaves the help page and the second leaves the receipt, landing on the
        // payments list.
        phone.Do("back");
        phone.Do("back");
        phone.Tap("Open amount");
        phone.Tap("[Correct trip]");
        Assert.IsType<TripCorrectionIntroPage>(phone.Page);

        // Closing the correction wizard loads the receipt again, with the trip corrected.
        phone.Tap("Start");
        phone.Tap("Search for a stop");
        // The first numbered line ending in "] item" is the first search result.
        phone.Tap("] item");
        phone.Tap("Continue with this stop");
        phone.Tap("Confirm correction");
        var receipt = phone.Tap("Close");
        Assert.IsType<PaymentReceiptPage>(phone.Page);
        Assert.Contains("This trip has already been corrected.", receipt);
        Assert.DoesNotContain("Check-out missing", receipt);
    }
}
