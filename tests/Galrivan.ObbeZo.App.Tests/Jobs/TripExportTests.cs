using Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Maui.Storage;
using UglyToad.PdfPig;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

[Collection(PhoneCollection.Name)]
public class TripExportTests
{
    [Fact]
    public void ThePdfSharedHoldsTheTripsLeftTickedAndTheNoteAndAnEMailIsSent()
    {
        var phone = PhoneSession.Start(() => Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true));
        phone.Tap("Log in");
        phone.Do("alert rider@example.com");
        phone.Tap("OK");
        phone.Tap("OK");
        phone.Tap("Got it");
        phone.Tap("Expense claim");
        var day = DateTime.Today;
        foreach (var (picker, date) in new[] { (2, day.AddDays(-12)), (3, day.AddDays(-4)) })
        {
            phone.Do($"tap {picker}");
            phone.Do($"pick 23 {date:yyyy-MM-dd}");
        }

        var trips = phone.Tap("Show trips");
        Assert.Contains("Continue with 8 trips", trips);
        Assert.DoesNotContain("€0,00", trips);
        var lines = trips.Split('\n');
        var untick = lines[Array.FindIndex(lines, l => l.Contains("Checked in at 18:02")) - 1];
        phone.Do("tap " + untick.TrimStart()[1..untick.TrimStart().IndexOf(']')]);
        phone.Tap("Continue with 7 trips");
        phone.Do("type 2 Project X");
        var shown = new StringWriter();
        var console = Console.Out;
        Console.SetOut(shown);
        try
        {
            phone.Do("tap 4"); // Download and share
        }
        finally
        {
            Console.SetOut(console);
        }

        var file = shown.ToString().Split('\n').Single(l => l.StartsWith("» share file")).Split(": ", 2)[1].Trim();
        using var pdf = PdfDocument.Open(file);
        var text = string.Join("\n", pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
        Assert.Contains("(7 trips)", text);
        Assert.Contains("Project X", text);
        Assert.DoesNotContain("18:02", text);
        Assert.Contains("09:10", text);

        // Sent by e-mail instead: the back office is asked and the last page names the account's address.
        Assert.Contains("Your trip overview is on its way\nrider@example.com", phone.Do("tap 3"));
        Assert.IsType<TripExportCompletePage>(phone.Page);
    }
}
