/*
 * Backs an update reminder page whose update-now command opens an app store address in the user's
 * preferred browser.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

public class UpdateReminderPageViewModel
{
    private readonly IBrowserService _browserService;
    private readonly ObbeZoApiConfiguration _configuration;

    public ICommand UpdateNowCommand { get; set; }
    public ICommand UpdateLaterCommand { get; set; }

    public UpdateReminderPageViewModel(IBrowserService browserService, ObbeZoApiConfiguration configuration)
    {
        _browserService = browserService;
        _configuration = configuration;
        UpdateNowCommand = new Command(UpdateNow);
    }

    private async void UpdateNow()
    {
        // The address is built by concatenating the configured web base URL with a localized path
        // from AppResources. The resource value must complete that base into a valid URI, or the
        // Uri constructor throws.
        var uri = new Uri(_configuration.ApiOptions.WebBaseUrl.ToString() + AppResources.AppStoreUrl);
        await _browserService.OpenInPreferredBrowserAsync(uri).ConfigureAwait(false);
    }
}
