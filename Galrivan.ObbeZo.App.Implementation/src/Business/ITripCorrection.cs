/*
 * Sends a correction for one trip of an xbot, naming a stop code, and returns the result.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface ITripCorrection
{
    Task<CorrectionResult> SendTripCorrectionAsync(Guid xbot, long tripId, string stopPrivateCode);
}
