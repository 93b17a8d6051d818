using System.Net;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.Handlers;

/// <summary>
/// Lets a tester slow down or break every API call (test mode in staging only): while test mode is
/// on, waits the set delay, then either answers 500 without calling the server or passes the request on.
/// </summary>
public class TestHttpHandler : DelegatingHandler
{
    private readonly ITestSettingsService _testSettingsService;

    public TestHttpHandler(ITestSettingsService testSettingsService) : base(new HttpClientHandler())
    {
        _testSettingsService = testSettingsService ?? throw new ArgumentNullException(nameof(testSettingsService));
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        if (!_testSettingsService.TestModeEnabled)
        {
            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }

        await Task.Delay(TimeSpan.FromSeconds(_testSettingsService.ApiCallDelayInSeconds), cancellationToken).ConfigureAwait(false);

        if (_testSettingsService.FailApiCalls)
        {
            return new HttpResponseMessage(HttpStatusCode.InternalServerError) { RequestMessage = request };
        }

        return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
    }
}
