/*
 * Wraps one link as a bindable command: CanExecute is true only when a URL was given, and Execute
 * first logs the label to analytics and then awaits opening the URL in the preferred browser.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// Opens a link in the browser and logs it under its label.
/// </summary>
public class BrowserCommand : ICommand
{
    private readonly string _label;
    private readonly Uri _url;
    private readonly IAnalyticsService _analyticsService;
    private readonly IBrowserService _browserService;

    public BrowserCommand(string label, Uri url, IAnalyticsService analyticsService, IBrowserService browserService)
    {
        _label = label;
        _url = url;
        _analyticsService = analyticsService;
        _browserService = browserService;
    }

    /// <summary>
    /// The event has empty accessors, so bindings are never told to check CanExecute again; the URL
    /// is fixed at construction, so its answer cannot change.
    /// </summary>
    public event EventHandler CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object parameter) => _url is not null;

    public async void Execute(object parameter)
    {
        _analyticsService.LogLinkOpened(_label);
        await _browserService.OpenInPreferredBrowserAsync(_url).ConfigureAwait(false);
    }
}
