/*
 * Launches the platform side of the flow with a base Uri and a token, and reports results to the
 * given IIProovResultHandler.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;

public interface IIProovPlatformHandler
{
    void Launch(Uri baseUrl, string token, IIProovResultHandler handler);
}
