/*
 * Registers or deregisters the device for notifications and reads or updates notification
 * preferences. Each preference call returns the combined preferences with token details.
 * UpdateTokenNotificationPreferencesAsync changes the preferences of the one token identified by
 * xbot.
 */
using System;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public interface INotifications
    {
        Task DeregisterDeviceAsync();
        Task RegisterDeviceAsync();
        Task<NotificationPreferencesWithTokenDetails> RetrieveNotificationPreferencesAsync();
        Task<NotificationPreferencesWithTokenDetails> UpdateNotificationPreferencesAsync(NotificationPreferences notificationPreferences);
        Task<NotificationPreferencesWithTokenDetails> UpdateTokenNotificationPreferencesAsync(Guid xbot, TokenNotificationPreferences notificationPreferences);
    }
}
