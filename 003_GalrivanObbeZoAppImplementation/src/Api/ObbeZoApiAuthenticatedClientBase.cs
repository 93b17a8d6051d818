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
	/// Recurses until SignInAsync returns a non-empty token, with no retry limit, so a sign-in that
	/// never yields one keeps looping.
	/// </summary>
	private async Task<string> GetAccessTokenAsync()
	{
		var res = await _authenticationService.SignInAsync()
                                              .ConfigureAwait(false);
		if (!string.IsNullOrEmpty(res.AccessToken))
		{
			return res.AccessToken;
		}

        // Clear token, try refresh
		await _authenticationService.SignOutAsync(false)
                                    .ConfigureAwait(false);
		return await GetAccessTokenAsync().ConfigureAwait(false);
	}

	protected override async Task<HttpRequestMessage> CreateHttpRequestMessageAsync(CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		// The token is fetched before the base request is built, so a sign-in failure stops the
		// call before any request exists.
		var token = await GetAccessTokenAsync().ConfigureAwait(false);

		var httpRequestMessage = await base.CreateHttpRequestMessageAsync(cancellationToken)
										  .ConfigureAwait(false);

		// Replaces any Authorization header the base set.
		httpRequestMessage.Headers.Authorization =
			new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

		return httpRequestMessage;
	}
}
