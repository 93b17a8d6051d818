/*
 * Runs the required-update page. On Android it starts an in-app update as soon as it is created.
 * The update command also starts that update and, when the update service throws, opens a store
 * page built from the web base URL. Repeated taps are debounced for one second.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

public class UpdateRequiredPageViewModel
{
    /// <summary>
    /// The debounce delay is in milliseconds.
    /// </summary>
    private const int DebounceDelay = 1000;
    private readonly IBrowserService _browserService;
    private readonly IInAppUpdateService _inAppUpdateService;
    private readonly ObbeZoApiConfiguration _configuration;
    private bool _updatePressedRecently;

    public ICommand UpdateNowCommand { get; set; }

    public UpdateRequiredPageViewModel(IBrowserService browserService, IInAppUpdateService inAppUpdateService, ObbeZoApiConfiguration configuration)
    {
        _browserService = browserService;
        _inAppUpdateService = inAppUpdateService;
        UpdateNowCommand = new Command(UpdateNow);
        _configuration = configuration;
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            // This call happens before the user taps anything, and it has no catch around it.
            _inAppUpdateService.StartUpdate();
        }
    }

    private async void UpdateNow()
    {
        // A tap within a second of the last accepted tap is ignored.
        if (_updatePressedRecently)
        {
            return;
        }

        _updatePressedRecently = true;
        // The flag is cleared on a thread-pool task after the delay, whether or not the update
        // succeeds.
        _ = Task.Run(async () =>
        {
            await Task.Delay(DebounceDelay);
            _updatePressedRecently = false;
        });

        try
        {
            _inAppUpdateService.StartUpdate();
        }
        catch (PlatformNotSupportedException)
        {
            var storeUrl = new Uri(_configuration.ApiOptions.WebBaseUrl.ToString() + AppResources.AppStoreUrl);
            await _browserService.OpenInPreferredBrowserAsync(storeUrl).ConfigureAwait(false);
        }
        catch (Exception)
        {
            var storeUrl = new Uri(_configuration.ApiOptions.WebBaseUrl.ToString() + AppResources.PlayStoreUrl);
            await _browserService.OpenInPreferredBrowserAsync(storeUrl).ConfigureAwait(false);
        }
    }
}
