/*
 * Tests three generated API clients over real HTTP against an HttpListener on a loopback port,
 * checking both what they send and how they read the reply. Each test starts a client call without
 * awaiting it. AnswerAsync then accepts that single request, records its method, path, headers and
 * body, and writes a JSON reply with the chosen status code. Only after that is the call awaited.
 * The configuration gives the clients fake authentication and version services, so the token and
 * version headers have known values. xUnit makes a fresh instance per test, so each test owns its
 * listener until Dispose.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Galrivan.ObbeZo.App.Client.Authentication;
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Api;

/// <summary>
/// The real clients against a listener on a free loopback port that answers one request.
/// </summary>
public sealed class ApiClientTests : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly ObbeZoApiConfiguration _configuration;

    public ApiClientTests()
    {
        // The port comes from FreePort, which frees it again before HttpListener binds it here.
        // HttpListener requires the prefix to end in a slash.
        var port = FreePort();
        _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        _listener.Start();
        // BaseUrl ends in "api/", so the clients' relative paths land under /api/, as the paths
        // asserted below show.
        _configuration = new ObbeZoApiConfiguration
        {
            AuthenticationService = new FakeAuthenticationService(),
            VersionTrackingService = new FakeVersionTrackingService(),
            ApiOptions = new ApiOptions
            {
                BaseUrl = new Uri($"http://127.0.0.1:{port}/api/"),
                WebBaseUrl = new Uri($"http://127.0.0.1:{port}/")
            }
        };
    }

    /// <summary>
    /// Closing the listener after each test frees the port and drops any request left unanswered.
    /// </summary>
    public void Dispose() => _listener.Close();

    [Fact]
    public async Task SendsTheTokenTheHeadersAndTheJsonBody()
    {
        var xbot = Guid.NewGuid();
        var client = new TokensClient(_configuration, new HttpClient());
        var previousCulture = CultureInfo.CurrentUICulture;
        // The UI culture is switched so that the Accept-Language header can be checked against a
        // known value; the finally block puts it back whatever the outcome.
        CultureInfo.CurrentUICulture = new CultureInfo("nl-NL");
        try
        {
            // Started but not awaited: the request only gets a reply once AnswerAsync below serves
            // it, so awaiting first would hang until the HttpClient timeout.
            var call = client.PutPersonalizationAsync(xbot, new TokenPersonalization { Name = "Werk", Color = PersonalizedColor.Luminous });
            var request = await AnswerAsync(200, "{\"Name\":\"Werk\",\"Color\":\"Luminous\"}");

            var saved = await call;
            Assert.Equal("PUT", request.Method);
            Assert.Equal($"/api/tokens/{xbot}/personalization", request.Path);
            // "token-123" comes from FakeAuthenticationService.SignInAsync and "1.2.3" from
            // FakeVersionTrackingService, so these headers show the client asked both services.
            Assert.Equal("Bearer token-123", request.Headers["Authorization"]);
            Assert.Equal("1.2.3", request.Headers["App-Version"]);
            Assert.Equal("nl-NL", request.Headers["Accept-Language"]);
            // Contains rather than Equal, so the order of JSON properties or extra members in the
            // body does not fail the test.
            Assert.Contains("\"Name\":\"Werk\"", request.Body);
            Assert.Contains("\"Color\":\"Luminous\"", request.Body);
            Assert.Equal(PersonalizedColor.Luminous, saved.Color);
        }
        finally
        {
            CultureInfo.CurrentUICulture = previousCulture;
        }
    }

    [Fact]
    public async Task ABadRequestBecomesAnApiExceptionWithValidationProblemDetails()
    {
        var client = new TripCorrectionClient(_configuration, new HttpClient());

        var call = client.PutTripCorrectionAsync(Guid.NewGuid(), 42, "1234");
        // TimeOfNextAllowedAttempt is not a standard problem-details member, so it is expected to
        // land in AdditionalProperties.
        await AnswerAsync(400, "{\"title\":\"Bad Request\",\"detail\":\"TripCorrectionLimitExceeded\",\"TimeOfNextAllowedAttempt\":\"2030-01-02T10:00:00+01:00\"}");

        // A 400 reply must surface as ApiException<ValidationProblemDetails>, with Result holding
        // the parsed body.
        var exception = await Assert.ThrowsAsync<ApiException<ValidationProblemDetails>>(() => call);
        Assert.Equal(400, exception.StatusCode);
        Assert.Equal("TripCorrectionLimitExceeded", exception.Result.Detail);
        // The value must come through as its original text, offset included, not converted to
        // another time zone.
        Assert.Equal("2030-01-02T10:00:00+01:00", (string)exception.Result.AdditionalProperties["TimeOfNextAllowedAttempt"]);
    }

    [Fact]
    public async Task APageOfTripsCarriesItsItemsAndTheNextOffset()
    {
        var xtat = Guid.NewGuid();
        var client = new TripsClient(_configuration, new HttpClient());

        // The offset argument 20 must appear as the query string offset=20, checked below.
        var call = client.GetTripHistoryForTokenAsync(xtat, 20);
        var request = await AnswerAsync(200,
            "{\"Items\":[{\"Trip\":{\"Id\":7,\"Status\":\"CKOEXPECTED\",\"Transport\":\"BUS\",\"Fare\":250}}],\"Offset\":40,\"EndOfListReached\":true}");

        var page = await call;
        Assert.Equal($"/api/tokens/{xtat}/trips?offset=20", request.Path);
        var trip = Assert.IsType<AnonymousTrip>(Assert.Single(page.Items).Trip);
        Assert.Equal(7, trip.Id);
        Assert.Equal(TripStatus.InProgress, trip.Status);
        Assert.Equal(TransportType.Bus, trip.Transport);
        Assert.Equal(40, page.Offset);
        Assert.True(page.EndOfListReached);
    }

    private async Task<RecordedRequest> AnswerAsync(int statusCode, string json)
    {
        // WaitAsync throws a TimeoutException after 10 seconds, so a client that never sends its
        // request fails the test instead of hanging it.
        var context = await _listener.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(10));
        using var reader = new StreamReader(context.Request.InputStream);
        // The whole body is read before replying, so the recorded request is complete whatever the
        // client streams.
        var request = new RecordedRequest(context.Request.HttpMethod, context.Request.RawUrl, context.Request.Headers, await reader.ReadToEndAsync());
        var bytes = Encoding.UTF8.GetBytes(json);
        context.Response.StatusCode = statusCode;
        context.Response.ContentType = "application/json";
        await context.Response.OutputStream.WriteAsync(bytes);
        // Closing the response ends it, which lets the client's pending call complete with this
        // status and body.
        context.Response.Close();
        return request;
    }

    private static int FreePort()
    {
        // Port 0 lets the operating system pick an unused loopback port; the probe is stopped
        // right after reading it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private sealed record RecordedRequest(string Method, string Path, System.Collections.Specialized.NameValueCollection Headers, string Body);

    private sealed class FakeVersionTrackingService : IVersionTrackingService
    {
        public string CurrentVersion => "1.2.3";

        public string CurrentVersionWithoutAppendix => "1.2.3";
    }

    private sealed class FakeAuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// The event accessors are empty, so subscriptions are dropped and nothing is ever raised.
        /// </summary>
        public event EventHandler UserSignedInInteractively { add { } remove { } }
        public event EventHandler UserSignedInSilently { add { } remove { } }
        public event EventHandler<UserSignedOutEventArgs> UserSignedOut { add { } remove { } }

        public bool IsSignedIn => true;

        public Task<SignInResult> SignUpAsync() => SignInAsync();

        /// <summary>
        /// Every sign-in, and every sign-up through SignUpAsync, succeeds at once with the same
        /// fixed token.
        /// </summary>
        public Task<SignInResult> SignInAsync() => Task.FromResult(new SignInResult("token-123"));

        public Task SignOutAsync(bool stayOnPage = false) => Task.CompletedTask;
    }
}
