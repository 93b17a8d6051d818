/*
 * Fetches the app configuration in a regular form and an anonymous form, and stores keys for
 * document updates and what's-new items.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Api.Anonymous;

namespace Galrivan.ObbeZo.App.Implementation.Business;
public interface IUserAppConfig
{
    Task<AppConfigResponseData> RetrieveUserAppConfigAsync();
    Task<AppConfigResponseDataAnonymous> RetrieveUserAppConfigAnonymousAsync();
    Task PutDocumentUpdatesKeyAsync(string key);
    Task PutWhatIsNewKeyAsync(string key);
}
