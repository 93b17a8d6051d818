/*
 * Opens an action URL in the external browser through the browser service. A null URL is ignored
 * and completes without doing anything, which lets callers pass optional links directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Galrivan.ObbeZo.App.Implementation.Services;

[ExcludeFromCodeCoverage]
public class BrowserActionService : IBrowserActionService {
    private readonly IBrowserService _browserService;

    public BrowserActionService(IBrowserService browserService) {
        _browserService = browserService;
    }

    public async Task StartActionInBrowser(Uri actionUrl) {
        if (actionUrl != null) {
            await _browserService.OpenInExternalBrowserAsync(actionUrl).ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
