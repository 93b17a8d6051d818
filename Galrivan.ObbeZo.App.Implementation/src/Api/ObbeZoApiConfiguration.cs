/*
 * Carries the services and options that the API client base classes read in their constructors.
 */
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Implementation.Api;

public class ObbeZoApiConfiguration
{
    public IAuthenticationService AuthenticationService { get; set; }
    public IVersionTrackingService VersionTrackingService { get; set; }
    public virtual ApiOptions ApiOptions { get; set; }
}
