/*
 * Base page for tab content that makes the hardware back button on Android send the app to the
 * background.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Devices;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Platforms.Services;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[ExcludeFromCodeCoverage]
public class TabContentPage : BaseContentPage
{
    private readonly IPlatformService _platformService;

    protected TabContentPage()
    {
        _platformService = Startup.ServiceProvider.GetService<IPlatformService>();
    }

	protected override bool OnBackButtonPressed()
	{
		if (DeviceInfo.Current.Platform == DevicePlatform.Android)
		{
            // Background app instead of showing prompt and pop back stack etc. (Android).
            _platformService.SendAppToBackground();
            // Returning true marks the press as handled, so the default back handling does not
            // run; other platforms keep the base behavior.
            return true;
        }
        else
        {
            return base.OnBackButtonPressed();
        }
	}
}
