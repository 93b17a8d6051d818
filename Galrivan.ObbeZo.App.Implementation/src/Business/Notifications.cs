/*
 * Links this device's push setup to the server and passes preference calls through. Registration
 * first asks the device installation service whether notifications are supported. Only then does
 * it read the installation and send its id and push channel. Deregistration deletes by the
 * service's DeviceId. The preference methods return the client's tasks unchanged and add no logic.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.Business;

/// <summary>
/// Registers this device's push installation and forwards preference calls to the notifications
/// client. A device without push support registers nothing.
/// </summary>
public class Notifications : INotifications
{
    private readonly INotificationsClient _notificationsClient;
    private readonly IDeviceInstallationService _deviceInstallationService;

    public Notifications(INotificationsClient notificationsClient, IDeviceInstallationService deviceInstallationService)
    {
        _notificationsClient = notificationsClient;
        _deviceInstallationService = deviceInstallationService;
    }

    public async Task RegisterDeviceAsync()
    {
        // Returns before GetDeviceInstallation is called, so an unsupported device never makes a
        // server call here.
        if (!_deviceInstallationService.NotificationsSupported)
        {
            return;
        }

        var installation = _deviceInstallationService.GetDeviceInstallation();
        // Copies just InstallationId and PushChannel from the service's installation into the
        // API's DeviceInstallation shape.
        await _notificationsClient.RegisterDeviceAsync(new DeviceInstallation
        {
            InstallationId = installation.InstallationId,
            PushChannel = installation.PushChannel
        });
    }

    public async Task DeregisterDeviceAsync()
    {
        if (_deviceInstallationService.NotificationsSupported)
        {
            // Deletes by DeviceId, which comes from the same service but is a different property
            // from the InstallationId sent at registration.
            await _notificationsClient.DeleteInstallationAsync(_deviceInstallationService.DeviceId);
        }
    }

    /// <summary>
    /// The client's own task is returned with no await, so its result and any exception reach the
    /// caller unchanged.
    /// </summary>
    public Task<NotificationPreferencesWithTokenDetails> RetrieveNotificationPreferencesAsync() =>
        _notificationsClient.RetrievePreferencesAsync();

    public Task<NotificationPreferencesWithTokenDetails> UpdateNotificationPreferencesAsync(NotificationPreferences notificationPreferences) =>
        _notificationsClient.UpdatePreferencesAsync(notificationPreferences);

    /// <summary>
    /// xbot selects the token whose preferences change, while the answer carries the full
    /// preferences along with token details.
    /// </summary>
    public Task<NotificationPreferencesWithTokenDetails> UpdateTokenNotificationPreferencesAsync(Guid xbot, TokenNotificationPreferences notificationPreferences) =>
        _notificationsClient.UpdateNotificationPreferencesForTokenAsync(xbot, notificationPreferences);
}
