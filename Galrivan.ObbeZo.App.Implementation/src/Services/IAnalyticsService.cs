/*
 * Records analytics events by name, optionally with extra string properties. It also has helpers
 * for page and tab navigation, opened links and pressed buttons.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IAnalyticsService
{
    public void Track(string eventName);
    public void Track(string eventName, Dictionary<string, string> extraProperties);
    public void LogNavigatedToPage(string pageTitle);
    public void LogNavigatedToTab(string tabTitle);
    public void LogLinkOpened(string link);
    public void LogButtonPressed(string button);
}
