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
        // "Show trips" shows once a period is chosen.
        var period = phone.Tap("Expense claim");
        Assert.DoesNotContain("Show trips", period);
        var day = DateTime.Today;
        foreach (var (picker, date) in new[] { (2, day.AddDays(-12)), (3, day.AddDays(-4)) })
        {
            phone.Do($"tap {picker}");
            phone.Do($"pick {Number(phone.Screen, "date dialog", 0)} {date:yyyy-MM-dd}");
        }

        // The BUS check box unticked: its trip is left out of the list and of the PDF.
        Assert.Contains("checkbox [ ]", Line(phone.Do("tap " + Number(phone.Screen, "(image File: bus)", -1)), "(image File: bus)", -1));
        var trips = phone.Tap("Show trips");
        Assert.Contains("Continue with 7 trips", trips);
        Assert.DoesNotContain("€0,00", trips);
        Assert.DoesNotContain("BUS with", trips);
        phone.Do("tap " + Number(trips, "Checked in at 18:02", -1));
        var save = phone.Tap("Continue with 6 trips");
        var total = Line(save, "Total amount", 1).Replace("€", "€ ").Replace(',', '.');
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
        Assert.Contains($"Total: {total} (6 trips)", text);
        Assert.Contains("Project X", text);
        Assert.DoesNotContain("18:02", text);
        Assert.DoesNotContain("BUS", text);
        Assert.Contains("09:10", text);

        // Sent by e-mail instead: the back office is asked and the last page names the account's address.
        Assert.Contains("Your trip overview is on its way\nrider@example.com", phone.Do("tap 3"));
        Assert.IsType<TripExportCompletePage>(phone.Page);
    }

    /// <summary>The line of the screen <paramref name="offset"/> lines from the first one holding the text.</summary>
    private static string Line(string screen, string text, int offset)
    {
        var lines = screen.Split('\n');
        return lines[Array.FindIndex(lines, l => l.Contains(text)) + offset];
    }

    /// <summary>The number printed on that line.</summary>
    private static string Number(string screen, string text, int offset)
    {
        var line = Line(screen, text, offset).TrimStart();
        return line[1..line.IndexOf(']')];
    }
}
