/*
 * Starts an action by opening its Uri in a browser.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IBrowserActionService
{
    Task StartActionInBrowser(Uri actionUrl);
}
