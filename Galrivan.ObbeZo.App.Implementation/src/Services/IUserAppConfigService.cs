/*
 * Loads the user app config (force defaults to false), returns its updates, and removes document
 * update or what's-new items by key.
 */
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

namespace Galrivan.ObbeZo.App.Implementation.Services;
public interface IUserAppConfigService
{
    Task<bool> InitializeUserAppConfigAsync(bool force = false);
    UserAppConfigUpdates UserAppConfig();
    void RemoveDocumentUpdatesItem(string key);
    void RemoveWhatIsNewItem(string key);
}
