// Stands in for the transit back office's trip-export document: a PDF of the chosen trips made with PDFsharp.
// PDFsharp needs a font resolver off Windows; it takes DejaVu Sans (or any TrueType font) from /usr/share/fonts.
using System.Globalization;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace ObbeZo.Api.StandIn;

public class TripExportPdf : IFontResolver
{
    private static readonly Lazy<bool> FontsSet = new(() =>
    {
        GlobalFontSettings.FontResolver = new TripExportPdf();
        return true;
    });

    public static byte[] Create(BackOffice office, string email, DateTimeOffset from, DateTimeOffset to, List<(Token Token, TripRecord Trip)> trips, string notes)
    {
        _ = FontsSet.Value;
        var document = new PdfDocument();
        document.Info.Title = "Trip export";
        var font = new XFont("DejaVu Sans", 9);
        var bold = new XFont("DejaVu Sans", 12, XFontStyleEx.Bold);
        XGraphics graphics = null;
        double y = 0;
        void Line(string text, XFont lineFont)
        {
            if (graphics == null || y > 800)
            {
                graphics = XGraphics.FromPdfPage(document.AddPage());
                y = 40;
            }

            graphics.DrawString(text, lineFont, XBrushes.Black, new XPoint(40, y));
            y += lineFont.Size + 6;
        }

        var culture = CultureInfo.GetCultureInfo("nl-NL");
        Line($"Trip export {email}: {from:d-M-yyyy} - {to:d-M-yyyy}", bold);
        foreach (var (token, trip) in trips)
        {
            Line($"{trip.CheckInTimestamp.ToString("d-M-yyyy HH:mm", culture)}  {token.Personalization?.Name}  {trip.Transport}  " +
                 $"{office.StopOf(trip.CheckIn)?.Name} - {office.StopOf(trip.CheckOut)?.Name ?? "?"}  {trip.Status}  € {(trip.Fare ?? 0) / 100m:0.00}", font);
        }

        Line($"Total: € {trips.Sum(t => t.Trip.Fare ?? 0) / 100m:0.00} ({trips.Count} trips)", bold);
        foreach (var note in (notes ?? string.Empty).Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            Line(note.TrimEnd('\r'), font);
        }

        using var stream = new MemoryStream();
        document.Save(stream);
        return stream.ToArray();
    }

    private static readonly string[] FontFiles = Directory.Exists("/usr/share/fonts")
        ? Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories).OrderBy(f => !f.EndsWith("/DejaVuSans.ttf")).ThenBy(f => f).ToArray()
        : [];

    /// <summary>
    /// Picks a face by boldness alone and ignores familyName and isItalic, although PDFsharp passes
    /// both: bold gets DejaVuSans-Bold.ttf if one was found, and everything else gets FontFiles[0],
    /// which is DejaVuSans.ttf when present.
    /// </summary>
    public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
    {
        var bold = FontFiles.FirstOrDefault(f => f.EndsWith("/DejaVuSans-Bold.ttf"));
        return new FontResolverInfo(isBold && bold != null ? bold : FontFiles[0]);
    }

    public byte[] GetFont(string faceName) => File.ReadAllBytes(faceName);
}
