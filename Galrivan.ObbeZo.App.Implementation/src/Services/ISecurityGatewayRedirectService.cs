/*
 * Handles a PAN binding return with an optional eToken or error, and exposes a Redirect event.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface ISecurityGatewayRedirectService
{
    Task HandlePanBindingAsync(string? eToken, string? error);
    event EventHandler<Model.RedirectEventArgs> Redirect;
}
