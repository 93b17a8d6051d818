/*
 * Sets up notifications and asks the user for permission, returning a bool.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IPushNotificationPermissionService
{
    Task InitializeNotificationsAsync();
    Task<bool> AskForPermissionAsync();
}
