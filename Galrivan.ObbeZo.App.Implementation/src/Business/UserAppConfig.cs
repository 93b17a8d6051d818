/*
 * Reads app configuration through two clients: an authenticated one for user settings and an
 * anonymous one that needs no signed-in user. It also stores the last seen what's-new and
 * document-update keys. Each method awaits its client with ConfigureAwait(false), so the code
 * after the await does not return to the caller's context.
 */
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Api.Anonymous;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public class UserAppConfig : IUserAppConfig
    {
        private readonly IAppConfigClient _appConfigClient;
        private readonly IAppConfigAnonymousClient _appConfigAnonymousClient;

        public UserAppConfig(IAppConfigClient appConfigClient, IAppConfigAnonymousClient appConfigAnonymousClient)
        {
            _appConfigClient = appConfigClient;
            _appConfigAnonymousClient = appConfigAnonymousClient;
        }

        public async Task<AppConfigResponseData> RetrieveUserAppConfigAsync()
        {
            return await _appConfigClient.RetrieveAppConfigAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the anonymous client and its RetrieveAppConfig2Async, and returns the anonymous
        /// response type rather than AppConfigResponseData.
        /// </summary>
        public async Task<AppConfigResponseDataAnonymous> RetrieveUserAppConfigAnonymousAsync()
        {
            return await _appConfigAnonymousClient.RetrieveAppConfig2Async().ConfigureAwait(false);
        }

        public async Task PutWhatIsNewKeyAsync(string key)
        {
            await _appConfigClient.PutWhatIsNewKeyAsync(key).ConfigureAwait(false);
        }

        public async Task PutDocumentUpdatesKeyAsync(string key)
        {
            await _appConfigClient.PutDocumentUpdatesKeyAsync(key).ConfigureAwait(false);
        }
    }
}
