using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Firebase.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels;

namespace Galrivan.ObbeZo.App.Droid.NativeServices;

[Service(Exported = true)]
[IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
public class PushNotificationFirebaseMessagingService : FirebaseMessagingService
{
    private const string NotificationActionIntentName = "notificationAction";
    private const string NotificationCustomObjectIntentName = "notificationCustomObject";

    private readonly INotifications _notifications;
    private readonly IAuthenticationService _authenticationService;
    private readonly IPreferencesService _preferencesService;
    private readonly NotificationViewModel _notificationViewModel;

    // Android creates this service itself with no constructor arguments, so dependencies come from
    // the static provider and Startup must have run first.
    public PushNotificationFirebaseMessagingService()
    {
        _notifications = Startup.ServiceProvider.GetRequiredService<INotifications>();
        _authenticationService = Startup.ServiceProvider.GetRequiredService<IAuthenticationService>();
        _preferencesService = Startup.ServiceProvider.GetRequiredService<IPreferencesService>();
        _notificationViewModel = Startup.ServiceProvider.GetRequiredService<NotificationViewModel>();
    }

    // The token is stored even when signed out, so a later sign-in can register with it.
    public override void OnNewToken(string token)
    {
        _preferencesService.NotificationsToken = token;

        if (_authenticationService.IsSignedIn)
        {
            _notifications.RegisterDeviceAsync().ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    // Rethrowing inside ContinueWith only faults the continuation task, which
                    // nobody observes.
                    throw task.Exception;
                }
            });
        }
    }

    public override void OnMessageReceived(RemoteMessage message)
    {
        if (message is null)
            return;

        // First try: Handle the new action (CustomObject) in the NotificationViewModel
        if (message.Data.Keys.Contains("Action") && message.Data.Keys.Contains("CustomObject"))
        {
            _notificationViewModel.HandleNotification(message.Data["Action"], message.Data["CustomObject"]);

            ShowNotification(_notificationViewModel.NotificationTitle, _notificationViewModel.NotificationBody, message.Data["Action"], message.Data["CustomObject"]);

            return; 
        }

        // Second try: Is notification format used?
        var notificationMessage = message.GetNotification();

        if (notificationMessage != null)
        {
            //Handle as notification
            ShowNotification(notificationMessage.Title, notificationMessage.Body, string.Empty, string.Empty);
        }
    }

    // Must run on Android 8 or later, because NotificationChannel does not exist before that.
    void ShowNotification(string title, string body, string action, string customObject)
    {
        NotificationManager? notificationManager =
            (NotificationManager?)Application.ApplicationContext?.GetSystemService(NotificationService);

        //Create channel
        var channel = new NotificationChannel(AppResources.Android_ObbeZoGeneralChannelId, AppResources.Android_ObbeZoGeneralChannelName, NotificationImportance.Default)
        {
            Description = AppResources.Android_ObbeZoGeneralChannelDescription
        };
        channel.EnableLights(true);
        channel.EnableVibration(true);
        // Creating a channel that already exists is a no-op, so doing it on every notification is
        // harmless, but later changes to importance are not applied.
        notificationManager?.CreateNotificationChannel(channel);

        //Create delegate intent for when the user clicks on the push
        Intent? intent = new Intent(Application.ApplicationContext, typeof(MainActivity));
        // ClearTop reuses the existing MainActivity instead of stacking a new one, so the extras
        // come in through the new intent.
        intent.AddFlags(ActivityFlags.ClearTop);
        intent.PutExtra(NotificationActionIntentName, action);
        intent.PutExtra(NotificationCustomObjectIntentName, customObject);

        //Wrap intent into a feedbackPendingIntent to get execution permissions. The intent flag oneShot lets the intent be used only once
        var feedbackPendingIntent = PendingIntent.GetActivity(Application.ApplicationContext, Guid.NewGuid().GetHashCode(), intent,
            PendingIntentFlags.Immutable | PendingIntentFlags.OneShot);

        //Create notificationBuilder object
        var builder = new NotificationCompat.Builder(Application.ApplicationContext, AppResources.Android_ObbeZoGeneralChannelId);

        //Define UI of the notification using the notificationBuilder
        builder
            .SetSmallIcon(Resource.Drawable.notification_icon_background) //Notification icon
            .SetColor(GetColor(Resource.Color.galrivan_purple))
            .SetContentTitle(title) //Notification title
            .SetContentText(body) //Notification content
            .SetContentIntent(feedbackPendingIntent) //Execute FeedBackPendingIntent when the notification is clicked
            .SetAutoCancel(true); //Set notification to be automatically cancelled when clicked

        //Sent the notification to the NotificationManager of Android, with a random Id for the notification
        notificationManager?.Notify(Guid.NewGuid().GetHashCode(), builder.Build());
    }

}
