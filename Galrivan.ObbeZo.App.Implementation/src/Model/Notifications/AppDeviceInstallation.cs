/*
 * Pairs a device installation identifier with its push channel string.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.Notifications;

public class AppDeviceInstallation
{
    public string InstallationId { get; set; }

    public string PushChannel { get; set; }
}
