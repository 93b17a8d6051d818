// Stand-in for the outside sign-in service (the identity provider that the app's AuthenticationService reaches
// through MSAL and its sign-in page): signs an account in against the stand-in back office's sign-in
// (POST {base}signin / {base}signup with {"Email": …} → {"accessToken", "email"}; 404 for an unknown e-mail,
// 409 on sign-up for an e-mail that has an account).
// The sign-in page is a phone dialog asking for the e-mail, answered with `alert EMAIL` (or `alert Cancel`).
// The signed-in account is kept in Preferences, as the identity library keeps its token cache on the phone; as
// that library refreshes the access token silently, the first silent sign-in of a run fetches a fresh one.
using System.Net;
using System.Net.Http.Json;
using Galrivan.ObbeZo.App.Client.Authentication;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Microsoft.Maui.Storage;

namespace ObbeZo.Headless.AppServices;

public sealed class SignInService(Uri backend) : IAuthenticationService
{
    private const string TokenCache = "signin";
    private const string Account = "Account";
    private Task<string> _accessToken;

    public event EventHandler UserSignedInInteractively;
    public event EventHandler UserSignedInSilently;
    public event EventHandler<UserSignedOutEventArgs> UserSignedOut;

    public bool IsSignedIn => Preferences.ContainsKey(Account, TokenCache);

    public async Task<SignInResult> SignUpAsync()
    {
        ConnectivityHelper.CheckInternet();
        return await SignInInteractivelyAsync("signup", "Create your ObbeZo account");
    }

    public async Task<SignInResult> SignInAsync()
    {
        ConnectivityHelper.CheckInternet();
        if (!IsSignedIn)
            return await SignInInteractivelyAsync("signin", "Sign in to ObbeZo");
        var token = await (_accessToken ??= FetchTokenAsync("signin", Preferences.Get(Account, "", TokenCache)));
        if (token == null)
        {
            _accessToken = null;
            return new SignInResult(null);
        }
        UserSignedInSilently?.Invoke(this, EventArgs.Empty);
        return new SignInResult(token);
    }

    public Task SignOutAsync(bool stayOnPage = false)
    {
        Preferences.Remove(Account, TokenCache);
        _accessToken = null;
        UserSignedOut?.Invoke(this, new UserSignedOutEventArgs(stayOnPage));
        return Task.CompletedTask;
    }

    private async Task<SignInResult> SignInInteractivelyAsync(string route, string title)
    {
        var email = (await Alerts.Prompt($"sign-in page: {title}", "E-mail address", "Continue", "Cancel"))?.Trim();
        if (string.IsNullOrEmpty(email))
            return new SignInResult(null);
        var token = FetchTokenAsync(route, email);
        if (await token == null)
            return new SignInResult(null);
        _accessToken = token;
        Preferences.Set(Account, email, TokenCache);
        UserSignedInInteractively?.Invoke(this, EventArgs.Empty);
        return new SignInResult(await token);
    }

    /// <summary>The sign-in service's access token for the account, or null (as the identity library gives on a failure).</summary>
    private async Task<string> FetchTokenAsync(string route, string email)
    {
        using var http = new HttpClient();
        try
        {
            var response = await http.PostAsJsonAsync(new Uri(backend, route), new { Email = email });
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                Essentials.Show($"the sign-in page: no account for {email}");
                return null;
            }
            if (response.StatusCode == HttpStatusCode.Conflict)
            {
                Essentials.Show($"the sign-in page: an account for {email} exists already");
                return null;
            }
            return (await response.EnsureSuccessStatusCode().Content.ReadFromJsonAsync<Answer>()).AccessToken;
        }
        catch (HttpRequestException e)
        {
            Essentials.Show($"the sign-in page could not be reached: {e.Message}");
            return null;
        }
    }

    private sealed record Answer(string AccessToken, string Email);
}
