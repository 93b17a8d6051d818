/*
 * Receives the result of an update-info request. When an update is available, or a
 * developer-triggered update is already running, it starts the immediate update flow on the stored
 * activity with the stored request code.
 */
using Android.App;
using Xamarin.Google.Android.Play.Core.AppUpdate;
using Xamarin.Google.Android.Play.Core.Tasks;

namespace Galrivan.ObbeZo.App.Forms.Platforms.Android.Services
{
    public class AppUpdateSuccessListener : Java.Lang.Object, IOnSuccessListener
    {
        private IAppUpdateManager _appUpdateManager;
        private Activity _activity;
        private int _updateRequest;

        public AppUpdateSuccessListener(IAppUpdateManager appUpdateManager, Activity activity, int updateRequest)
        {
            _appUpdateManager = appUpdateManager;
            _activity = activity;
            _updateRequest = updateRequest;
        }

        public void OnSuccess(Java.Lang.Object p0)
        {
            // && binds tighter than ||. The method therefore returns when the result is not
            // AppUpdateInfo, or when availability is neither of the two accepted states.
            if (p0 is not AppUpdateInfo info
                || info.UpdateAvailability() != UpdateAvailability.UpdateAvailable
                && info.UpdateAvailability() != UpdateAvailability.DeveloperTriggeredUpdateInProgress)
            {
                return;
            }

            var options = AppUpdateOptions.NewBuilder(AppUpdateType.Immediate)
                .SetAllowAssetPackDeletion(true)
                .Build();

            _appUpdateManager.StartUpdateFlowForResult(info, _activity, options, _updateRequest);
        }
    }
}
