using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.App.Implementation.Extensions;

public static class ApiExtensions
{
    public static string BalanceToPresentableCurrency(this TokenSummaryWithXtat token, CentFormat centFormat = CentFormat.IncludeCents) =>
        (token?.Balance ?? 0).ToPresentableCurrency(centFormat);

    public static string TraveledTodayToPresentableCurrency(this TokenSummaryWithXtat token, CentFormat centFormat = CentFormat.IncludeCents) =>
        (token?.TraveledToday ?? 0).ToPresentableCurrency(centFormat);

    public static string ToPresentableCurrency(this int amountInCents, CentFormat centFormat) =>
        Money.FromCents(amountInCents).Format(centFormat);

    /// <summary>
    /// The name of the kind of transport; both kinds of train fare are a train.
    /// </summary>
    public static string Convert(this TransportType transportType) =>
        transportType == TransportType.TrainFaresZoneCoupled ? TransportType.Train.ToString() : transportType.ToString();

    public static bool IsEmvClt(this MediumType mediumType) => Helpers.TokenHelper.IsEmvClt(mediumType);

    /// <summary>
    /// When the trip is shown as having happened: check-out if there was one, otherwise check-in.
    /// </summary>
    public static DateTimeOffset? Timestamp(this CroTrip trip) =>
        trip.Trip.CheckOutTimestamp ?? trip.Trip.CheckInTimestamp;

    public static string Location(this CroTrip trip) =>
        trip.Trip.CheckOutLocation ?? trip.Trip.CheckInLocation;

    /// <summary>
    /// Reads a TimeSpan from the problem details' additional properties, or the default value
    /// when it is missing or unreadable.
    /// </summary>
    public static TimeSpan TryGetTimeSpanValue(this ApiException<ProblemDetails> exception, string key, TimeSpan defaultValue) =>
        TimeSpan.TryParse(exception.TryGetValueOrDefault(key, null), CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

    public static string TryGetValueOrDefault(this ApiException<ProblemDetails> exception, string key, string defaultValue) =>
        exception?.Result?.AdditionalProperties is { } properties && properties.TryGetValue(key, out var value) && value is not null
            ? System.Convert.ToString(value, CultureInfo.InvariantCulture)
            : defaultValue;
}
