/*
 * Declares the contract for signing users up, in and out asynchronously, with separate events for
 * interactive and silent sign-ins and one that reports sign-outs.
 */
using System;
using System.Threading.Tasks;

namespace Galrivan.ObbeZo.App.Implementation.Authentication
{
	public interface IAuthenticationService
	{
		event EventHandler UserSignedInInteractively;
		event EventHandler UserSignedInSilently;
		event EventHandler<Galrivan.ObbeZo.App.Client.Authentication.UserSignedOutEventArgs> UserSignedOut;

		bool IsSignedIn { get; }

		Task<Galrivan.ObbeZo.App.Implementation.Model.SignInResult> SignUpAsync();

		Task<Galrivan.ObbeZo.App.Implementation.Model.SignInResult> SignInAsync();

		Task SignOutAsync(bool stayOnPage = false);
	}
}
