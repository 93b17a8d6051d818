/*
 * Reads one token's trip history page by page, with offset as the start position, and one trip's
 * details. Both calls pass straight through to ITripsClient. History is keyed by xtat, while
 * details are keyed by xbot with a string trip id.
 */
using System;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public class Trips : ITrips
    {
        private readonly ITripsClient _tripsClient;

        public Trips(ITripsClient tripsClient)
        {
            _tripsClient = tripsClient ?? throw new ArgumentNullException(nameof(tripsClient));
        }

        public Task<GenericPaginatedListOfCroTrip> RetrieveTripHistoryAsync(Guid xtat, int offset)
        {
            return _tripsClient.GetTripHistoryForTokenAsync(xtat, offset);
        }

        public Task<CroTripDetailsPersonalized> RetrieveTripDetailsAsync(Guid xbot, string tripId)
        {
            return _tripsClient.GetTripDetailsAsync(xbot, tripId);
        }
    }
}
