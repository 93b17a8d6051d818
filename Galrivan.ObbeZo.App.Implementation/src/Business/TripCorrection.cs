/*
 * Sends a trip correction for one token's trip, identified by xbot and a numeric trip id, with a
 * stop code. The call goes straight to ITripCorrectionClient and the CorrectionResult comes back
 * unchanged. A null client is rejected when the object is constructed.
 */
using System;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public class TripCorrection : ITripCorrection
    {
        private readonly ITripCorrectionClient _tripCorrectionClient;

        public TripCorrection(ITripCorrectionClient tripCorrectionClient)
        {
            _tripCorrectionClient = tripCorrectionClient ?? throw new ArgumentNullException(nameof(tripCorrectionClient));
        }

        public Task<CorrectionResult> SendTripCorrectionAsync(Guid xbot, long tripId, string stopPrivateCode)
        {
            return _tripCorrectionClient.PutTripCorrectionAsync(xbot, tripId, stopPrivateCode);
        }
    }
}
