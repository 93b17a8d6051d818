/*
 * Trip shapes as the API sends them, plus the requests for trip exports. A Trip holds one journey
 * per token (Xbot), with check-in and check-out data and a fare. CroTrip wraps a trip together
 * with the trip it was corrected from. CroTripDetails adds correction options, and the
 * Personalized form adds the token and discount data. Trip lists come in pages with an offset and
 * an end flag. The export requests pick a date range and exclude trips by token, trip id,
 * transport type or zero amount.
 */
namespace Galrivan.ObbeZo.App.Implementation.Api;

/// <summary>
/// Fare in cents.
/// </summary>
public class Trip
{
    public long Id { get; set; }

    public Guid Xbot { get; set; }

    public TransportType Transport { get; set; }

    public string OrganisationName { get; set; }

    public string CheckInLocation { get; set; }

    public string CheckOutLocation { get; set; }

    /// <summary>
    /// Both timestamps are nullable. The Timestamp and Location extensions prefer the check-out
    /// value and fall back to check-in.
    /// </summary>
    public DateTimeOffset? CheckInTimestamp { get; set; }

    public DateTimeOffset? CheckOutTimestamp { get; set; }

    public int Fare { get; set; }

    public TripStatus Status { get; set; }
}

/// <summary>
/// Adds no members. The client's JSON settings create this type wherever a Trip is read, including
/// CroTrip.Trip and CorrectedFrom, so a Trip that was read from the API can be cast to
/// AnonymousTrip.
/// </summary>
public class AnonymousTrip : Trip
{
}

public class CroTrip
{
    public Trip Trip { get; set; }

    /// <summary>
    /// Nullable, like CorrectedFromType and SupersedesFare, so an answer may leave all three out.
    /// </summary>
    public Trip CorrectedFrom { get; set; }

    public CorrectedFromType? CorrectedFromType { get; set; }

    public int? SupersedesFare { get; set; }

    public bool? IcDirectSupplement { get; set; }
}

public class Stop
{
    /// <summary>
    /// PutTripCorrectionAsync takes a stop as a string stopPrivateCode and a trip as a long id,
    /// matching this field and Trip.Id.
    /// </summary>
    public string PrivateCode { get; set; }

    public ICollection<LocalizedString> LocalizedNames { get; set; }
}

public class CorrectionOptions
{
    public CorrectableStatus? CorrectableStatus { get; set; }

    public ICollection<Stop> Stops { get; set; }

    public bool? OnboardValidation { get; set; }

    /// <summary>
    /// Every option is nullable, so any of them can be missing from an answer.
    /// </summary>
    public DateTimeOffset? CorrectionWindowStart { get; set; }
}

public class CroTripDetails : CroTrip
{
    public CorrectionOptions CorrectionOptions { get; set; }
}

public class TariffProfileDefinition
{
    public ICollection<LocalizedString> Name { get; set; }

    public string ProfileId { get; set; }
}

/// <summary>
/// A profile definition with a ValidUntil added; a null ValidUntil means the answer gave no end.
/// </summary>
public class TariffProfileInstance : TariffProfileDefinition
{
    public DateTimeOffset? ValidUntil { get; set; }
}

/// <summary>
/// No members, so the JSON reader drops the properties of each item in ProductDiscounts; DayCapping
/// below is read the same way.
/// </summary>
public class ProductDiscount
{
}

public class DayCapping
{
}

public class CroTripDetailsPersonalized : CroTripDetails
{
    public TokenSummary Token { get; set; }

    public ICollection<TariffProfileDefinition> AgeDiscounts { get; set; }

    public ICollection<ProductDiscount> ProductDiscounts { get; set; }

    public DayCapping DayCapping { get; set; }
}

/// <summary>
/// Offset is the cursor of the next page.
/// </summary>
public class GenericPaginatedListOfCroTrip
{
    public ICollection<CroTrip> Items { get; set; }

    public int Offset { get; set; }

    public bool EndOfListReached { get; set; }
}

public class CorrectionResult
{
    /// <summary>
    /// Both members are nullable, so an answer can leave out the remaining attempts or the time of
    /// the next allowed attempt.
    /// </summary>
    public int? NumberOfRemainingAttempts { get; set; }

    public DateTimeOffset? TimeOfNextAllowedAttempt { get; set; }
}

public class TripExportRequest2
{
    /// <summary>
    /// From and To are non-nullable, so both bounds are always sent; an unset bound goes out as
    /// DateTimeOffset.MinValue.
    /// </summary>
    public DateTimeOffset From { get; set; }

    public DateTimeOffset To { get; set; }

    public bool HasZeroAmountTripsExcluded { get; set; }

    /// <summary>
    /// Excludes whole tokens by Xtat and kinds of transport, while TripExportPdfRequest2 can also
    /// exclude single trips by id.
    /// </summary>
    public ICollection<Guid> ExcludedXtats { get; set; }

    public ICollection<TransportTypeEnum> ExcludedTransportOptions { get; set; }
}

public class TripExportPdfRequest
{
    public DateTimeOffset From { get; set; }

    public DateTimeOffset To { get; set; }

    public ICollection<long> ExcludedTripIds { get; set; }

    public bool HasZeroAmountTripsExcluded { get; set; }

    public bool ShowCardDetailsOnTripExport { get; set; }
}

public class TripExportPdfRequest2
{
    public DateTimeOffset From { get; set; }

    public DateTimeOffset To { get; set; }

    public ICollection<Guid> ExcludedXtats { get; set; }

    public bool HasZeroAmountTripsExcluded { get; set; }

    public ICollection<long> ExcludedTripIds { get; set; }

    public ICollection<TransportTypeEnum> ExcludedTransportOptions { get; set; }

    public string Notes { get; set; }
}
