// Stands in for the transit back office: hosts the stand-in backend on the framework's own web server
// (Kestrel, 127.0.0.1), with the bearer-token check, the problem answers and one gate around the state.
using System.Text.Json;

namespace ObbeZo.Api.StandIn;

public static class StandInBackend
{
    /// <summary>Where the provider and gateway pages send the browser back to the app.</summary>
    public const string AppLink = "obbezo://";

    /// <summary>
    /// Starts a backend with fresh state from the seed on 127.0.0.1 (port 0: a free one) and returns its base URL, ending in '/'.
    /// The API (the app's Api:BaseUrl) is under {base URL}api/; the pages and notices are at the base URL.
    /// </summary>
    public static async Task<string> StartAsync(int port = 0)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        // No console lifetime: Ctrl+C and SIGTERM end the hosting process, not just this server.
        builder.Services.AddSingleton<IHostLifetime, NoLifetime>();
        var app = builder.Build();
        var office = new BackOffice();
        var gate = new SemaphoreSlim(1);
        app.Use(async (context, next) =>
        {
            await gate.WaitAsync();
            try
            {
                await next();
            }
            catch (Refusal refusal)
            {
                context.Response.StatusCode = refusal.Status;
                if (refusal.Detail != null || refusal.Title != null)
                {
                    var problem = new Dictionary<string, object> { ["title"] = refusal.Title, ["status"] = refusal.Status, ["detail"] = refusal.Detail };
                    foreach (var (key, value) in refusal.Properties ?? [])
                    {
                        problem[key] = value;
                    }

                    context.Response.ContentType = "application/problem+json";
                    await context.Response.WriteAsync(JsonSerializer.Serialize(problem, BackOffice.Json));
                }
            }
            finally
            {
                gate.Release();
            }
        });

        Pages.Map(app, office);
        var api = app.MapGroup("api").AddEndpointFilter(async (context, next) =>
        {
            var header = context.HttpContext.Request.Headers.Authorization.ToString();
            if (!header.StartsWith("Bearer ") || !office.SignedIn.TryGetValue(header[7..], out var account))
            {
                return Results.Unauthorized();
            }

            context.HttpContext.Items[nameof(Account)] = account;
            return await next(context);
        });
        app.MapGet("api/app-config/anonymous", () => new { AppSettings = new { office.Seed.AppSettings.MinimumSupportedAppVersion } });
        AccountRoutes.Map(api, office);
        TripRoutes.Map(api, office);
        PaymentRoutes.Map(api, office);
        await app.StartAsync();
        return app.Urls.First() + "/";
    }

    /// <summary>The signed-in account of an authenticated request.</summary>
    public static Account Account(this HttpContext context) => (Account)context.Items[nameof(Account)];

    public static string BaseUrl(this HttpRequest request) => $"{request.Scheme}://{request.Host}/";

    private class NoLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    }
}
