/*
 * Handles the Android side of push notification permission. It checks whether notifications are
 * enabled and reports the outcome to the base class's ProcessPermissionGranted or
 * ProcessPermissionDenied. On Android 13 and later it also asks the user for the
 * POST_NOTIFICATIONS runtime permission. Nothing happens unless Play services are available, and
 * initialization also needs a signed-in user.
 */
using Android.Views;
using AndroidX.Core.App;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Permission = Android.Content.PM.Permission;

namespace Galrivan.ObbeZo.App.Droid.Services;

public class PushNotificationPermissionService : BasePushNotificationPermissionService, IPushNotificationPermissionService
{
    private readonly IDeviceInstallationService _deviceInstallationService;
    private readonly IAuthenticationService _authenticationService;

    public PushNotificationPermissionService(INotifications notifications,
        IDeviceInstallationService deviceInstallationService, IAuthenticationService authenticationService) : base(notifications)
    {
        _deviceInstallationService = deviceInstallationService ?? throw new ArgumentNullException(nameof(deviceInstallationService));
        _authenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService)); ;
    }

    /// <summary>
    /// When notifications are unsupported or the user is signed out, this completes without calling
    /// either base method.
    /// </summary>
    public override Task InitializeNotificationsAsync()
    {
        if (_deviceInstallationService.NotificationsSupported && _authenticationService.IsSignedIn)
        {
            var notificationManager = CreateNotificationManagerCompat();
            if (notificationManager.AreNotificationsEnabled())
            {
                ProcessPermissionGranted();
            }
            else
            {
                ProcessPermissionDenied();
            }
        }

        return Task.CompletedTask;
    }

    private static NotificationManagerCompat CreateNotificationManagerCompat()
    {
        return NotificationManagerCompat.From(Platform.CurrentActivity!);
    }

    /// <summary>
    /// Returns true only when a permission request was issued. It returns false when Play services
    /// are missing, the OS version is below 13, or the permission is already granted.
    /// </summary>
    public override async Task<bool> AskForPermissionAsync()
    {
        // limit notifications to Android 13 and higher
        if (_deviceInstallationService.NotificationsSupported &&
            DeviceInfo.Version.Major >= 13 &&
            MainActivity.Instance!.CheckSelfPermission(Android.Manifest.Permission.PostNotifications) != Permission.Granted)
        {
            // The request returns at once and the answer arrives through the activity's permission
            // callback, so the InitializeNotificationsAsync call below reads the state at the time
            // of the request.
            MainActivity.Instance!.RequestPermissions(new[] { Android.Manifest.Permission.PostNotifications }, 1);

            // process push notification registration
            await InitializeNotificationsAsync().ConfigureAwait(false);

            return true;
        }

        return false;
    }
}
