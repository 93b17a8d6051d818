/*
 * Starts an Android in-app update check from the current activity. It requests update info from a
 * new update manager, and the success listener then starts an immediate update with request code 1
 * when one applies.
 */
using Android.App;
using Xamarin.Google.Android.Play.Core.AppUpdate;
using Microsoft.Maui.ApplicationModel;
using Galrivan.ObbeZo.App.Implementation.Services;
using Xamarin.Google.Android.Play.Core.Tasks;

namespace Galrivan.ObbeZo.App.Forms.Platforms.Android.Services
{
    public class InAppUpdateService : IInAppUpdateService
    {
        public void StartUpdate()
        {
            var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
            var appUpdateManager = AppUpdateManagerFactory.Create(activity);
            var updateTask = appUpdateManager.AppUpdateInfo;

            updateTask.AddOnSuccessListener(new AppUpdateSuccessListener(appUpdateManager, activity, 1));
        }
    }
}
