/*
 * Checks asynchronously whether this app version is supported, and synchronously whether to show
 * an update reminder.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IAppVersionCheckService
{
    Task<bool> IsAppVersionSupportedAsync();

    bool ShouldShowAppUpdateReminder();
}
