/*
 * Sends the app to the background by moving the main activity's task to the back of the activity
 * stack.
 */
using Android.Content;
using Microsoft.Maui.ApplicationModel;
using System.Runtime.CompilerServices;
using Galrivan.ObbeZo.App.Droid;
using Galrivan.ObbeZo.App.Forms.Platforms.Services;
using Galrivan.ObbeZo.App.Implementation.Services.NFCAdapter;


namespace Galrivan.ObbeZo.App.Forms.Platforms.Android.Services;

public class AndroidPlatformService : IPlatformService
{
    public void SendAppToBackground()
    {
        MainActivity.Instance.MoveTaskToBack(true);
    }

}
