// Stand-ins for the app's Android-only services (Forms/Platforms/Android/Services and Droid/Services, left out
// of the build): InAppUpdateService, AndroidPlatformService, GoogleTapAndPayService, DeviceInstallationService,
// PushNotificationPermission(Reader)Service, DeviceInfoService (Localization) and DalvaNorAndroid (the
// face-capture SDK), and the Android MainActivity's hand-over of a tapped push notification to the app.
using Galrivan.ObbeZo.App.Forms.Platforms.Services;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.ApplicationEvents;
using Galrivan.ObbeZo.App.Implementation.Model.Notifications;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;
using Galrivan.ObbeZo.App.Implementation.ViewModels;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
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
        services.AddSingleton<IAuthenticationService>(new SignInService(backend));
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string>
        {
            ["Api:BaseUrl"] = new Uri(backend, "api/").ToString(),
            ["Api:WebBaseUrl"] = backend.ToString(),
            ["Notice:DisruptionUrl"] = backend.ToString(),
            ["DalvaNor:BaseUrl"] = backend.ToString(),
        });
    }

    /// <summary>Hooks the phone's push command and toasts to the built app.</summary>
    public static void Connect(MauiApp app, Commands commands)
    {
        commands.Push = (action, json) => Notify(app.Services, action, json);
        CommunityToolkit.Maui.Alerts.Toast.Shown += text => Essentials.Show("toast: " + text);
    }

    /// <summary>
    /// A push message with Action and CustomObject, as the messaging service gets it: its text is shown, and the
    /// user's tap on it is handed to the app as MainActivity hands on the extras notificationAction /
    /// notificationCustomObject: an event on the app's event queue, which MainPage acts on.
    /// </summary>
    public static void Notify(IServiceProvider services, string action, string json)
    {
        var notification = services.GetRequiredService<NotificationViewModel>();
        notification.HandleNotification(action, json);
        if (notification.NotificationTitle != null)
            Essentials.Show($"notification \"{notification.NotificationTitle}\": {notification.NotificationBody}");
        var applicationEvent = Enum.TryParse<NotificationType>(action, out var type) ? type switch
        {
            NotificationType.CheckIn or NotificationType.CheckOut =>
                new ObbeZoApplicationEvent(ObbeZoApplicationEventType.SelectPaymentCard, JsonConvert.DeserializeObject<NotificationTrip>(json)),
            NotificationType.LowBalance =>
                new ObbeZoApplicationEvent(ObbeZoApplicationEventType.SelectPaymentCard, JsonConvert.DeserializeObject<NotificationLowBalance>(json)),
            NotificationType.BadDebtBlocked =>
                new ObbeZoApplicationEvent(ObbeZoApplicationEventType.StartDebtRecovery, JsonConvert.DeserializeObject<NotificationBadDebt>(json)),
            _ => null,
        } : null;
        if (applicationEvent != null)
            services.GetRequiredService<IObbeZoEventQueueService>().EnqueueOnce(applicationEvent);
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
        _ = Alerts.Ask("Allow ObbeZo to send you notifications?", "Allow", "Don't allow").ContinueWith(async a =>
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
            // Android recreates the activity after the locale list changed: a fresh piece of work on the main thread.
            Application.Current.Dispatcher.Dispatch(Galrivan.ObbeZo.App.Forms.App.CurrentObbeZoApp.StartOrRestartApp);
        }
    }

    public string Platform { get; set; } = DeviceInfo.Platform.ToString();
}

/// <summary>
/// The face-capture SDK's screen: the user answers it with `alert Success|Failure|Cancel`; on success the front
/// camera's frame goes to the face-capture server under the session's token, where the back office fetches it.
/// </summary>
public sealed class FaceCapture : IIProovPlatformHandler
{
    private static readonly HttpClient Http = new();

    public async void Launch(Uri baseUrl, string token, IIProovResultHandler handler)
    {
        handler.OnConnecting();
        handler.OnConnected();
        switch (await Alerts.Ask($"face capture at {baseUrl}: look into the camera", "Success", "Failure", "Cancel"))
        {
            case "Success":
                handler.OnProcessing();
                var sent = await Http.PostAsync(new Uri(baseUrl, "face-capture/" + Uri.EscapeDataString(token)), new ByteArrayContent(Frame()));
                if (sent.IsSuccessStatusCode)
                    handler.OnSuccess();
                else
                    handler.OnError();
                break;
            case "Failure":
                handler.OnFailure();
                break;
            default:
                handler.OnCanceled();
                break;
        }
    }

    /// <summary>The front camera's frame: an 8×8 24-bit bitmap of what it sees (noise, on the stand-in).</summary>
    private static byte[] Frame()
    {
        const int size = 8;
        var pixels = new byte[size * size * 3];
        Random.Shared.NextBytes(pixels);
        using var bitmap = new MemoryStream();
        using var writer = new BinaryWriter(bitmap);
        writer.Write("BM"u8);
        foreach (var value in new[] { 54 + pixels.Length, 0, 54, 40, size, size })
            writer.Write(value);
        writer.Write((short)1);
        writer.Write((short)24);
        foreach (var value in new[] { 0, pixels.Length, 2835, 2835, 0, 0 })
            writer.Write(value);
        writer.Write(pixels);
        return bitmap.ToArray();
    }
}
