/*
 * Opens URLs with MAUI's Browser API. The preferred variant uses the system browser, showing the
 * page title and with a control colour that contrasts with the theme. The external variant hands
 * the URL to a separate browser app. Both run on the main thread, as the platform browser must be
 * launched from the UI thread.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class BrowserService : IBrowserService {
    public Task OpenInPreferredBrowserAsync(Uri url) {
        return MainThread.InvokeOnMainThreadAsync(async () => {
            // Dark theme gives white controls and any other theme gives black, so the controls
            // stay readable against the browser chrome.
            Microsoft.Maui.Graphics.Color preferredControlColor = ((Application.Current.RequestedTheme == AppTheme.Dark) ? Microsoft.Maui.Graphics.Colors.White : Microsoft.Maui.Graphics.Colors.Black);
            BrowserLaunchOptions options = new BrowserLaunchOptions {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredControlColor = preferredControlColor
            };
            await Browser.OpenAsync(url, options).ConfigureAwait(continueOnCapturedContext: false);
        });
    }

    public Task OpenInExternalBrowserAsync(Uri url) {
        return MainThread.InvokeOnMainThreadAsync(async () => {
            await Browser.OpenAsync(url, BrowserLaunchMode.External).ConfigureAwait(continueOnCapturedContext: false);
        });
    }
}
