/*
 * Reads whether push notification permission is on, and opens the notification settings.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IPushNotificationPermissionReaderService
{
    Task<bool> RetrievePermissionEnabledAsync();

    void GoToNotificationSettings();
}
