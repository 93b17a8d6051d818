// Stands in for the transit back office: trips, trip details, trip correction and the trip export.
namespace ObbeZo.Api.StandIn;

/// <summary>
/// Turns the back office's trip records into anonymous response objects for the trip list, trip
/// details, correction and export routes; both PDF routes first drop the excluded trip ids and
/// refuse an empty selection with 400.
/// </summary>
public static class TripRoutes
{
    public record ExportRequest(DateTimeOffset? From, DateTimeOffset? To, bool HasZeroAmountTripsExcluded, List<Guid> ExcludedXtats,
        List<string> ExcludedTransportOptions, List<long> ExcludedTripIds, string Notes);

    public static object Trip(BackOffice office, Token token, TripRecord trip) => trip == null ? null : new
    {
        trip.Id, token.Xbot, trip.Transport, OrganisationName = office.StopOf(trip.CheckIn)?.Organisation,
        CheckInLocation = office.StopOf(trip.CheckIn)?.Name, CheckOutLocation = office.StopOf(trip.CheckOut)?.Name, trip.CheckInTimestamp,
        CheckOutTimestamp = trip.CheckOut == null ? (DateTimeOffset?)null : trip.CheckInTimestamp.AddMinutes(trip.Minutes), trip.Fare, trip.Status
    };

    public static object CroTrip(BackOffice office, Token token, TripRecord trip) => new
    {
        Trip = Trip(office, token, trip), CorrectedFrom = Trip(office, token, trip.CorrectedFrom),
        CorrectedFromType = trip.CorrectedFrom == null ? null : "AlreadyCorrected", IcDirectSupplement = false
    };

    /// <summary>A trip as its details and a receipt show it: with the options to correct it.</summary>
    public static object CroTripDetails(BackOffice office, Token token, TripRecord trip) => new
    {
        Trip = Trip(office, token, trip), CorrectedFrom = Trip(office, token, trip.CorrectedFrom),
        CorrectedFromType = trip.CorrectedFrom == null ? null : "AlreadyCorrected", IcDirectSupplement = false,
        CorrectionOptions = CorrectionOptions(office, trip)
    };

    private static object CorrectionOptions(BackOffice office, TripRecord trip)
    {
        var status = office.CorrectableStatus(trip);
        return new
        {
            CorrectableStatus = status, OnboardValidation = trip.Transport != "RAIL",
            CorrectionWindowStart = office.CorrectionWindowStart(trip),
            Stops = status == "Correctable"
                ? office.CorrectionStops(trip).Select(s => new { s.PrivateCode, LocalizedNames = new[] { new { Language = "nl-NL", Text = s.Name } } })
                : null
        };
    }

    public static void Map(RouteGroupBuilder api, BackOffice office)
    {
        api.MapGet("tokens/{xtat:guid}/trips", (HttpContext context, Guid xtat, string offset) =>
        {
            var token = office.TokenByXtat(context.Account(), xtat);
            return office.Page(token.Trips.OrderByDescending(t => t.CheckInTimestamp).Select(t => CroTrip(office, token, t)), offset);
        });

        api.MapGet("tokens/{xbot:guid}/trips/{tripId:long}", (HttpContext context, Guid xbot, long tripId) =>
        {
            var token = office.TokenByXbot(context.Account(), xbot);
            var trip = token.Trips.FirstOrDefault(t => t.Id == tripId) ?? throw new Refusal(404, null);
            return new
            {
                Trip = Trip(office, token, trip), CorrectedFrom = Trip(office, token, trip.CorrectedFrom),
                CorrectedFromType = trip.CorrectedFrom == null ? null : "AlreadyCorrected", IcDirectSupplement = false,
                CorrectionOptions = CorrectionOptions(office, trip),
                Token = AccountRoutes.TokenSummary(token),
                AgeDiscounts = token.Products.Where(p => p.StartsWith("AgeDiscount")).Select(p => new { Name = office.Seed.Products[p], ProfileId = p })
            };
        });

        api.MapPut("tokens/{xbot:guid}/trips/{tripId:long}/correction", (HttpContext context, Guid xbot, long tripId, string stopPrivateCode) =>
        {
            var (remaining, _) = office.CorrectTrip(office.TokenByXbot(context.Account(), xbot), tripId, stopPrivateCode);
            return new { NumberOfRemainingAttempts = remaining, TimeOfNextAllowedAttempt = remaining == 0 ? office.Now.AddDays(1) : (DateTimeOffset?)null };
        });

        api.MapPost("trip-export", (HttpContext context, ExportRequest request) =>
            Export(office, context, request).Select(x => CroTrip(office, x.Token, x.Trip)));

        api.MapPost("trip-export/pdf", (HttpContext context, ExportRequest request) =>
        {
            // E-mailed to the account in the real back office; here the document is made and dropped.
            Pdf(office, context, request);
            return Results.NoContent();
        });

        api.MapPost("trip-export/pdf/download", (HttpContext context, ExportRequest request) =>
            Results.File(Pdf(office, context, request), "application/pdf", "trip-export.pdf"));
    }

    private static List<(Token Token, TripRecord Trip)> Export(BackOffice office, HttpContext context, ExportRequest request) =>
        office.ExportTrips(context.Account(), request.From, request.To, request.ExcludedXtats, request.ExcludedTransportOptions, request.HasZeroAmountTripsExcluded);

    private static byte[] Pdf(BackOffice office, HttpContext context, ExportRequest request)
    {
        var trips = Export(office, context, request).Where(x => request.ExcludedTripIds?.Contains(x.Trip.Id) != true).ToList();
        if (trips.Count == 0)
        {
            throw new Refusal(400, "NoTripsSelected");
        }

        return TripExportPdf.Create(office, context.Account().Email, request.From ?? trips[^1].Trip.CheckInTimestamp, request.To ?? office.Now, trips, request.Notes);
    }
}
