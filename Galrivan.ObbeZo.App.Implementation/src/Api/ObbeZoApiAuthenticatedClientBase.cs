/*
 * Builds the HTTP requests that authenticated API clients send, and adds a bearer token to each.
 * It checks for cancellation first and then gets a token from the authentication service, which
 * may sign out and sign in a second time. Only after that does it let the base class build the
 * message with its version and language headers, and it then sets the Authorization header.
 */
using Galrivan.ObbeZo.App.Implementation.Authentication;

namespace Galrivan.ObbeZo.App.Implementation.Api;

public class ObbeZoApiAuthenticatedClientBase : ObbeZoApiClientBase
{
    private readonly IAuthenticationService _authenticationService;

    protected ObbeZoApiAuthenticatedClientBase(ObbeZoApiConfiguration configuration) : base(configuration)
    {
        _authenticationService = configuration.AuthenticationService;
    }

	/// <summary>
	/// Signs in, and if no token is returned clears the token and tries once more; throws if the
	/// second attempt also yields no token.
	/// </summary>
	private async Task<string> GetAccessTokenAsync()
	{
		var signInResult = await _authenticationService.SignInAsync()
                                              .ConfigureAwait(false);
		if (!string.IsNullOrEmpty(signInResult.AccessToken))
		{
			return signInResult.AccessToken;
		}

        // Clear token, try refresh
		await _authenticationService.SignOutAsync(false)
                                    .ConfigureAwait(false);
		signInResult = await _authenticationService.SignInAsync()
                                          .ConfigureAwait(false);
		if (!string.IsNullOrEmpty(signInResult.AccessToken))
		{
			return signInResult.AccessToken;
		}

		throw new InvalidOperationException("Sign-in did not return an access token.");
	}

	protected override async Task<HttpRequestMessage> CreateHttpRequestMessageAsync(CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		// The token is fetched before the message exists, so a failed sign-in throws
		// InvalidOperationException and no request is built.
		var token = await GetAccessTokenAsync().ConfigureAwait(false);

		var httpRequestMessage = await base.CreateHttpRequestMessageAsync(cancellationToken)
										  .ConfigureAwait(false);

		// This replaces any Authorization value already on the message.
		httpRequestMessage.Headers.Authorization =
			new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

		return httpRequestMessage;
	}
}
