/*
 * Opens a Uri either in the preferred browser or in an external one.
 */
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IBrowserService
{
    Task OpenInPreferredBrowserAsync(Uri url);
    Task OpenInExternalBrowserAsync(Uri url);
}
