/*
 * Page view model for the first "travel with a digital payment card" page. It builds a command
 * that opens a more-information web page in the preferred browser. The close command is assigned
 * from outside.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;

public class TravelWithDigitalPaymentCardFirstPageViewModel : BasePageViewModel
{
    public ICommand? CloseButtonClickCommand { get; set; }
    public ICommand? ShowMoreInformationCommand { get; set; }

    public TravelWithDigitalPaymentCardFirstPageViewModel(IAnalyticsService analyticsService, IBrowserService browserService, ObbeZoApiConfiguration configuration)
        : base(analyticsService)
    {
        // The base URL is read once at construction and reused on every command run.
        var baseurl = configuration.ApiOptions.WebBaseUrl.ToString();

        ShowMoreInformationCommand = new Command(async () =>
        {
            // The resource path is joined to the base URL by plain concatenation. Any separator
            // between the two must already be in one of them.
            var uri = new Uri(baseurl + AppResources.Wizard_BindToken_PaymentCardInstructionTapPage_UrlMoreInfo);
            await browserService.OpenInPreferredBrowserAsync(uri).ConfigureAwait(false);
        });
    }
}
