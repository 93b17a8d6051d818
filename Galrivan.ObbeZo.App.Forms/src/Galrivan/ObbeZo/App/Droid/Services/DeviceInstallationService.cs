/*
 * Builds the installation record used to register this device for push notifications, pairing the
 * Android ID with the token that the Firebase messaging service stores in preferences in
 * OnNewToken. GetDeviceInstallation throws a notifications exception when Google Play services are
 * unavailable or no token has been stored yet, so registration has to wait until a token has
 * arrived.
 */
using Android.App;
using Android.Gms.Common;
using Android.Provider;
using Galrivan.ObbeZo.App.Implementation.Exceptions.Notifications;
using Galrivan.ObbeZo.App.Implementation.Model.Notifications;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Droid.Services
{
    public class DeviceInstallationService : IDeviceInstallationService
    {
        private readonly IPreferencesService _preferencesService;

        public DeviceInstallationService(IPreferencesService preferencesService)
        {
            _preferencesService = preferencesService;
        }

        public bool NotificationsSupported => GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Application.Context) == ConnectionResult.Success;
        public string DeviceId => Settings.Secure.GetString(Application.Context.ContentResolver,Settings.Secure.AndroidId);

        public AppDeviceInstallation GetDeviceInstallation()
        {
            if (!NotificationsSupported)
                throw new NotificationsNotSupportedException(GetPlayServicesError());

            var token = _preferencesService.NotificationsToken;

            // A blank or whitespace token counts as missing, as before the first OnNewToken
            // callback.
            if (string.IsNullOrWhiteSpace(token))
                throw new NotificationTokenException("Unable to resolve token for FCM");

            return new AppDeviceInstallation
            {
                InstallationId = DeviceId,
                PushChannel = token
            };
        }


        /// <summary>
        /// Queries Play services again: a user-resolvable code yields the library's error text, any
        /// other failure a fixed message, and a Success result the generic message at the end.
        /// </summary>
        static string? GetPlayServicesError()
        {
            var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Application.Context);

            if (resultCode != ConnectionResult.Success)
            {
                return GoogleApiAvailability.Instance.IsUserResolvableError(resultCode)
                    ? GoogleApiAvailability.Instance.GetErrorString(resultCode)
                    : "This device is not supported";
            }

            return "An error occurred preventing the use of push notifications";
        }

    }
}
