/*
 * Finishes binding a card after the security gateway returns. An error or a missing eToken fails
 * at once. Otherwise the eToken binds the card's transit account, and the outcome picks the page:
 * completed with the account, card already added, or failed with a hint to try another method.
 */
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.Services;

/// <summary>
/// Handles the link back from the security gateway: binds the card its eToken names and tells the
/// app which page shows the outcome.
/// </summary>
public class SecurityGatewayRedirectService : ISecurityGatewayRedirectService
{
    private readonly IPassengerAccounts _passengerAccounts;

    public event EventHandler<RedirectEventArgs> Redirect;

    public SecurityGatewayRedirectService(IPassengerAccounts passengerAccounts)
    {
        _passengerAccounts = passengerAccounts;
    }

    public async Task HandlePanBindingAsync(string? eToken, string? error)
    {
        // An error wins even when an eToken is present.
        if (!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(eToken))
        {
            Redirect?.Invoke(this, new RedirectEventArgs(RedirectPage.PanBindingFailed));
            return;
        }

        try
        {
            var passengerAccount = await _passengerAccounts.BindTransitAccountOfCardBasedOnPanAsync(eToken).ConfigureAwait(false);
            Redirect?.Invoke(this, new RedirectEventArgs(RedirectPage.PanBindingCompleted) { PassengerAccount = passengerAccount });
        }
        catch (ApiException<ValidationProblemDetails> ex) when (ex is { StatusCode: 400, Result.Detail: "CardAlreadyAdded" })
        {
            // Only a 400 whose problem detail is exactly CardAlreadyAdded gets this page; every
            // other exception is logged by the general catch below.
            Redirect?.Invoke(this, new RedirectEventArgs(RedirectPage.CardAlreadyAdded));
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
            Redirect?.Invoke(this, new RedirectEventArgs(RedirectPage.PanBindingFailedTryAnotherMethod));
        }
    }
}
