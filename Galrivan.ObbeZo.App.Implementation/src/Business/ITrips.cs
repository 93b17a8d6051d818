/*
 * Pages trip history for an xtat by offset, and fetches one trip's personalized details by xbot.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface ITrips
{
    Task<GenericPaginatedListOfCroTrip> RetrieveTripHistoryAsync(Guid xtat, int offset);

    Task<CroTripDetailsPersonalized> RetrieveTripDetailsAsync(Guid xbot, string tripId);
}
