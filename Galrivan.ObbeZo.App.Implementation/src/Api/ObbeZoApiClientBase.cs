/*
 * Builds request messages that carry App-Version and Accept-Language headers for subclasses to
 * complete. The URLs and the version are read from the configuration once, at construction.
 */
namespace Galrivan.ObbeZo.App.Implementation.Api;

public partial class ObbeZoApiClientBase
{
    protected string BaseUrl { get; set; }
    protected string WebBaseUrl { get; set; }
    private string CurrentVersion { get; set; }

    protected ObbeZoApiClientBase(ObbeZoApiConfiguration configuration)
    {
        // Throws NullReferenceException if ApiOptions or either URL is null, so the configuration
        // must be complete before a client is constructed.
        BaseUrl = configuration.ApiOptions.BaseUrl.ToString();
        WebBaseUrl = configuration.ApiOptions.WebBaseUrl.ToString();
        CurrentVersion = configuration.VersionTrackingService.CurrentVersion;
    }

    protected virtual Task<HttpRequestMessage> CreateHttpRequestMessageAsync(
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var result = new HttpRequestMessage
        {
            Headers =
            {
                { "App-Version", CurrentVersion },
                { "Accept-Language", System.Globalization.CultureInfo.CurrentUICulture.Name }
            }
        };

        return Task.FromResult(result);
    }
}
