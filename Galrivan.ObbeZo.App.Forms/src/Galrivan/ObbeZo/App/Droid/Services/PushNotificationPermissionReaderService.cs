/*
 * Reports whether the user lets this app show notifications, and opens the system notification
 * settings page for the app.
 */
using Android.Content;
using AndroidX.Core.App;
using Microsoft.Maui.ApplicationModel;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Droid.Services;

public class PushNotificationPermissionReaderService : IPushNotificationPermissionReaderService
{
    readonly IDeviceInstallationService _deviceInstallationService;

    public PushNotificationPermissionReaderService(IDeviceInstallationService deviceInstallationService)
    {
        _deviceInstallationService = deviceInstallationService ?? throw new ArgumentNullException(nameof(deviceInstallationService));
    }

    /// <summary>
    /// Returns false without querying when Play services are unavailable. Otherwise it returns the
    /// app-wide enabled state from NotificationManagerCompat, computed synchronously and wrapped in
    /// a completed task.
    /// </summary>
    public async Task<bool> RetrievePermissionEnabledAsync()
    {
        var permissionEnabled = false;

        if (_deviceInstallationService.NotificationsSupported)
        {
            permissionEnabled = CreateNotificationManagerCompat().AreNotificationsEnabled();
        };

        return await Task.FromResult(permissionEnabled).ConfigureAwait(false);
    }

    public void GoToNotificationSettings()
    {
        const string appNotificationSettingsAction = "android.settings.APP_NOTIFICATION_SETTINGS";
        const string extraAppPackage = "android.provider.extra.APP_PACKAGE";
        const string appPackageName = "nl.galrivan.obbezo";

        // Starting the activity is posted to the main thread, so this returns before the settings
        // page opens. It needs a current activity.
        MainThread.BeginInvokeOnMainThread(
            () =>
            {
                var sendIntent = new Intent(appNotificationSettingsAction)
                                        .PutExtra(extraAppPackage, appPackageName);
                Platform.CurrentActivity!.StartActivity(sendIntent);
            });
    }

    /// <summary>
    /// Relies on Platform.CurrentActivity being set.
    /// </summary>
    private static NotificationManagerCompat CreateNotificationManagerCompat()
    {
        return NotificationManagerCompat.From(Platform.CurrentActivity!);
    }
}
