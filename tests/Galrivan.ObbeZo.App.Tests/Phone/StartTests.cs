using System.Diagnostics;
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Implementation.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Storage;
using ObbeZo.Api.StandIn;
using ObbeZo.Headless;
using ObbeZo.Headless.AppServices;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Phone;

/// <summary>The app built and started as the phone stand-in starts it, against the stand-in back office on a free port.</summary>
[Collection(PhoneCollection.Name)]
public class StartTests
{
    [Fact]
    public void EveryRegistrationResolvesAndAFreshInstallAfterOnboardingOpensOnTheIdentityPage()
    {
        var loop = global::ObbeZo.Headless.Phone.Install(new PhoneSettings([$"OBBEZO_DATA={Directory.CreateTempSubdirectory().FullName}"]));
        Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true);
        // The async start runs on the thread pool, and the test blocks until it has the back
        // office's URI.
        var backend = new Uri(Task.Run(() => StandInBackend.StartAsync()).GetAwaiter().GetResult());
        // Filled by the builder callback, so the test can see what registration added.
        IServiceCollection registrations = null!;
        var app = MauiProgram.CreateMauiApp(builder =>
        {
            PhoneServices.Register(builder, backend);
            registrations = builder.Services;
        });

        // Everything the app's start registers (its own types and the factories it declares) resolves.
        using (var scope = app.Services.CreateScope())
        {
            // Distinct means a service type registered more than once is resolved only once.
            foreach (var type in registrations.Where(IsTheApps).Select(r => r.ServiceType).Distinct())
            {
                // GetRequiredService throws if a dependency is missing, which fails the test.
                Assert.NotNull(scope.ServiceProvider.GetRequiredService(type));
            }
        }

        var window = global::ObbeZo.Headless.Phone.Open(app, loop);
        Assert.IsType<SplashScreen>(Renderer.ShownPage(window.Page));
        var clock = Stopwatch.StartNew();
        // If the splash screen is still shown after 30 seconds, the loop stops and the next assert
        // fails.
        while (Renderer.ShownPage(window.Page) is SplashScreen && clock.Elapsed < TimeSpan.FromSeconds(30))
        {
            loop.RunOne(20);
        }

        Assert.IsType<IdentityPage>(Renderer.ShownPage(window.Page));
    }

    /// <summary>
    /// A registration counts if its service type, its implementation type or the type declaring its
    /// factory method comes from a "Galrivan." assembly. Null entries give false rather than
    /// throwing.
    /// </summary>
    private static bool IsTheApps(ServiceDescriptor registration) =>
        new[] { registration.ServiceType, registration.ImplementationType, registration.ImplementationFactory?.Method.DeclaringType }
            .Any(type => type?.Assembly.GetName().Name!.StartsWith("Galrivan.") == true);
}
