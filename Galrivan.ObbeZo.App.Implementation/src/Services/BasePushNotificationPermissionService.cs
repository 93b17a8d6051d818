/*
 * Abstract base for platform push-notification permission handling. Subclasses implement
 * initialization and the permission prompt. They then call the granted or denied hook, which
 * registers or deregisters the device with the notifications service. The returned tasks are not
 * awaited, so the hooks return before that work completes.
 */
using System;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Business;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public abstract class BasePushNotificationPermissionService {
    private readonly INotifications _notifications;

    public abstract Task InitializeNotificationsAsync();

    public abstract Task<bool> AskForPermissionAsync();

    protected BasePushNotificationPermissionService(INotifications notifications) {
        // A null notifications service is rejected here, so the hooks can use the field without
        // checks.
        _notifications = notifications ?? throw new ArgumentNullException("notifications");
    }

    protected virtual void ProcessPermissionGranted() {
        _notifications.RegisterDeviceAsync();
    }

    protected virtual void ProcessPermissionDenied() {
        _notifications.DeregisterDeviceAsync();
    }
}
