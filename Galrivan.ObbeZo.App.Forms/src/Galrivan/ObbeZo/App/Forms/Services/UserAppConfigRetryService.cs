using System; 
using System.Diagnostics.CodeAnalysis; 
using System.Threading.Tasks; 
using Microsoft.Maui.ApplicationModel; 
using Galrivan.ObbeZo.App.Content; 
using Galrivan.ObbeZo.App.Implementation.Services; 

namespace Galrivan.ObbeZo.App.Forms.Services
{
    /// <summary>
    /// Service which tries to initialize the user config until it succeeds
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserAppConfigRetryService : IUserAppConfigRetryService
    {
        #region Dependency
        private readonly IUserAppConfigService _userAppConfigService;

        /// <summary>
        /// UserAppConfigRetryService Constructor
        /// </summary>
        /// <param name="userAppConfigService">Instance of IUserAppConfigService</param>
        public UserAppConfigRetryService(IUserAppConfigService userAppConfigService)
        {
            _userAppConfigService = userAppConfigService;
        }
        #endregion

        #region IUserAppConfigRetryService Methods
        /// <summary>
        /// Calls the InitializeUserAppConfigAsync method and, as long as it fails,
        /// shows an alert and tries again until the method was successful
        /// </summary>
        public async Task Initialize()
        {
            // The false argument is passed unchanged on every retry. A false result, not an
            // exception, is what starts the alert-and-retry path.
            if (!await _userAppConfigService.InitializeUserAppConfigAsync(false).ConfigureAwait(false))
            {
                // Error occured while retrieving app config, but this exception should handled in the service
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    // The alert is awaited, so the next attempt only starts after the user
                    // dismisses it, and alerts never stack.
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert(AppResources.InitializeUserAppConfigFailed_Title,
                        AppResources.InitializeUserAppConfigFailed_Description,
                        AppResources.InitializeUserAppConfigFailed_Button).ConfigureAwait(false);
                });
                // Retries without limit or delay other than the alert. Each failure adds one more
                // level of awaited recursion.
                await Initialize().ConfigureAwait(false);
            }
        }
        #endregion
    }
}
