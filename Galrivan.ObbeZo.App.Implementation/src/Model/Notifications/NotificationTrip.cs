/*
 * Payload of a trip notification: id and version, optional status, check-in and check-out times
 * and locations, fare, and the token it belongs to.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Model.Notifications;

public class NotificationTrip
{
    public long Id { get; set; }
    public long Version { get; set; }
    public TripStatus? Status { get; set; }
    /// <summary>
    /// The organisation and location strings default to empty rather than null, unlike TokenName.
    /// </summary>
    public string OrganisationName { get; set; } = string.Empty;
    public DateTimeOffset? CheckInTimestamp { get; set; }
    public DateTimeOffset? CheckOutTimestamp { get; set; }
    public string CheckInLocation { get; set; } = string.Empty;
    public string CheckOutLocation { get; set; } = string.Empty;
    public long Fare { get; set; }
    public Guid Xbot { get; set; }
    public string TokenName { get; set; }
}
