/*
 * Backs the page offered when binding failed: a more-info command opens a web page, and
 * ActionFinish is set from outside.
 */
using Galrivan.ObbeZo.App.Content;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class PanBindingFailedTryAnotherMethodPageViewModel : BasePageViewModel
    {
        public ICommand ActionMoreInfo { get; private set; }
        public ICommand ActionFinish { get; set; }

        public PanBindingFailedTryAnotherMethodPageViewModel(IAnalyticsService analyticsService, IBrowserService browserService, ObbeZoApiConfiguration configuration)
            : base(analyticsService)
        {
            var baseUrl = configuration.ApiOptions.WebBaseUrl.ToString();
            ActionMoreInfo = new Command(async () =>
            {                
                // The URL is rebuilt on each run by appending the resource path to the web base
                // URL as plain text, then opened in the user's preferred browser.
                var uri = new System.Uri(baseUrl + AppResources.Wizard_BindToken_PanBindingFailedTryAnotherMethodPage_UrlMoreInfo);
                await browserService.OpenInPreferredBrowserAsync(uri).ConfigureAwait(false);
            });
        }
    }
}
