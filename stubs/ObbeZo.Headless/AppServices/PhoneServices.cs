// Stand-ins for the app's Android-only services (Forms/Platforms/Android/Services and Droid/Services, left out
// of the build): InAppUpdateService, AndroidPlatformService, GoogleTapAndPayService, DeviceInstallationService,
// PushNotificationPermission(Reader)Service, DeviceInfoService (Localization) and DalvaNorAndroid (the
// face-capture SDK). Left out of the build until the app compiles (see the csproj).
using Galrivan.ObbeZo.App.Forms.Platforms.Services;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Exceptions.Notifications;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Notifications;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace ObbeZo.Headless.AppServices;

public static class PhoneServices
{
    /// <summary>Registers the phone's services with the app, as the Android head does through the start's seam.</summary>
    public static void Register(MauiAppBuilder builder, Uri backend)
    {
        var services = builder.Services;
        services.AddSingleton<IInAppUpdateService, InAppUpdateService>();
        services.AddSingleton<IPlatformService, PlatformService>();
        services.AddSingleton<IGoogleTapAndPayService, GoogleTapAndPayService>();
        services.AddSingleton<IDeviceInstallationService, DeviceInstallationService>();
        services.AddSingleton<IPushNotificationPermissionReaderService, PushNotificationPermissionReaderService>();
        services.AddSingleton<IPushNotificationPermissionService, PushNotificationPermissionService>();
        services.AddSingleton<IDeviceInfoService, DeviceInfoService>();
        services.AddSingleton<IIProovPlatformHandler, FaceCapture>();
        // TODO(backend): services.AddSingleton<IAuthenticationService>(… sign-in stand-in against `backend` …)
        // TODO(settings): point the app's URLs at `backend` (builder.Configuration) once appsettings.json names them.
    }
}

public sealed class InAppUpdateService : IInAppUpdateService
{
    public void StartUpdate() => Essentials.Show("Google Play shows the update of the app");
}

public sealed class PlatformService : IPlatformService
{
    public void SendAppToBackground() => Essentials.Show("the app goes to the background");
}

public sealed class GoogleTapAndPayService : IGoogleTapAndPayService
{
    public async Task<bool> AddOpcToGoogleWalletAsync(string opc) =>
        await Alerts.Ask($"Google Wallet: add the OV-pas ({opc.Length} characters of card data)?", "Add", "Cancel") == "Add";
}

/// <summary>The phone's notification permission, kept with the phone's other settings (asked once, as Android does).</summary>
public sealed class DeviceInstallationService(IPreferencesService preferencesService) : IDeviceInstallationService
{
    private const string Phone = "phone";

    public bool NotificationsSupported => true;

    /// <summary>A per-install id, as the Android ID is per signing key and user.</summary>
    public string DeviceId
    {
        get
        {
            if (!Preferences.ContainsKey(nameof(DeviceId), Phone))
                Preferences.Set(nameof(DeviceId), Guid.NewGuid().ToString("N")[..16], Phone);
            return Preferences.Get(nameof(DeviceId), "", Phone);
        }
    }

    public static bool? NotificationsAllowed
    {
        get => Preferences.ContainsKey(nameof(NotificationsAllowed), Phone) ? Preferences.Get(nameof(NotificationsAllowed), false, Phone) : null;
        set => Preferences.Set(nameof(NotificationsAllowed), value == true, Phone);
    }

    public AppDeviceInstallation GetDeviceInstallation()
    {
        // The messaging service stores a token when it is issued; on the phone stand-in it is issued on first use.
        if (string.IsNullOrWhiteSpace(preferencesService.NotificationsToken))
            preferencesService.NotificationsToken = "headless-" + DeviceId;
        if (string.IsNullOrWhiteSpace(preferencesService.NotificationsToken))
            throw new NotificationTokenException("Unable to resolve token for FCM");
        return new AppDeviceInstallation { InstallationId = DeviceId, PushChannel = preferencesService.NotificationsToken };
    }
}

public sealed class PushNotificationPermissionReaderService : IPushNotificationPermissionReaderService
{
    public Task<bool> RetrievePermissionEnabledAsync() => Task.FromResult(DeviceInstallationService.NotificationsAllowed == true);

    public void GoToNotificationSettings() => Essentials.Show("the phone's notification settings for the app are opened");
}

public sealed class PushNotificationPermissionService(INotifications notifications, IAuthenticationService authenticationService)
    : BasePushNotificationPermissionService(notifications), IPushNotificationPermissionService
{
    public override Task InitializeNotificationsAsync()
    {
        if (authenticationService.IsSignedIn)
        {
            if (DeviceInstallationService.NotificationsAllowed == true)
                ProcessPermissionGranted();
            else
                ProcessPermissionDenied();
        }
        return Task.CompletedTask;
    }

    public override async Task<bool> AskForPermissionAsync()
    {
        if (DeviceInstallationService.NotificationsAllowed != null)
            return false;
        var answer = Alerts.Ask("Allow ObbeZo to send you notifications?", "Allow", "Don't allow");
        _ = answer.ContinueWith(async a =>
        {
            DeviceInstallationService.NotificationsAllowed = a.Result == "Allow";
            await InitializeNotificationsAsync();
        });
        // As on Android: true means the prompt was shown, not that permission was granted.
        return await Task.FromResult(true);
    }
}

public sealed class DeviceInfoService : IDeviceInfoService
{
    public Language AppLanguage
    {
        get
        {
            var tag = Preferences.Get("AppLanguage", "", "phone");
            return new[] { SupportedLanguages.DutchLanguage, SupportedLanguages.EnglishLanguage }
                .FirstOrDefault(l => l.CultureInfo.TwoLetterISOLanguageName == tag) ?? SupportedLanguages.DefaultLanguage();
        }
        set
        {
            if (AppLanguage.Equals(value))
                return;
            Preferences.Set("AppLanguage", value.IsSystemLanguage ? "" : value.CultureInfo.TwoLetterISOLanguageName, "phone");
            Galrivan.ObbeZo.App.Forms.App.CurrentObbeZoApp.StartOrRestartApp();
        }
    }

    public string Platform { get; set; } = DeviceInfo.Platform.ToString();
}

/// <summary>The face-capture SDK's screen: the user answers it with `alert Success|Failure|Cancel`.</summary>
public sealed class FaceCapture : IIProovPlatformHandler
{
    public async void Launch(Uri baseUrl, string token, IIProovResultHandler handler)
    {
        handler.OnConnecting();
        handler.OnConnected();
        switch (await Alerts.Ask($"face capture at {baseUrl}: look into the camera", "Success", "Failure", "Cancel"))
        {
            case "Success":
                handler.OnProcessing();
                handler.OnSuccess();
                break;
            case "Failure":
                handler.OnFailure();
                break;
            default:
                handler.OnCanceled();
                break;
        }
    }
}
