using CommunityToolkit.Maui;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Droid.Services;
using Galrivan.ObbeZo.App.Forms.Authentication;
using Galrivan.ObbeZo.App.Forms.Services;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Forms;

public static class MauiProgram
{
    /// <summary>
    /// Builds the app from the embedded appsettings.json. configurePlatform runs after the app's own
    /// registrations and before anything reads a setting, so a platform may add or replace services and add
    /// configuration sources that override the settings (e.g. the back office's address).
    /// </summary>
    public static MauiApp CreateMauiApp(Action<MauiAppBuilder> configurePlatform = null)
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>().UseMauiCommunityToolkit();

        using (var appSettings = typeof(MauiProgram).Assembly.GetManifestResourceStream("appsettings.json"))
        {
            builder.Configuration.AddJsonStream(appSettings);
        }

        Implementation.Startup.ConfigureServices(builder.Configuration, builder.Services);
        builder.Services.AddSingleton<IAuthenticationService, AuthenticationService>()
                        .AddSingleton<IUserAppConfigRetryService, UserAppConfigRetryService>()
                        .AddSingleton<IDialog, DialogService>();

        configurePlatform?.Invoke(builder);

        var mauiApp = builder.Build();
        Startup.ServiceProvider = mauiApp.Services;
        return mauiApp;
    }
}
