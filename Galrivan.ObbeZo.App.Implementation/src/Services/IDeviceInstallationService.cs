/*
 * Says whether notifications are supported, gives the device id, and builds an
 * AppDeviceInstallation.
 */
using Galrivan.ObbeZo.App.Implementation.Model.Notifications;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IDeviceInstallationService
{
    bool NotificationsSupported { get; }

    string DeviceId { get; }

    AppDeviceInstallation GetDeviceInstallation();
}
