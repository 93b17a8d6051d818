/*
 * Wraps an MSAL public client for an Azure AD B2C tenant to sign users up, in and out, and to
 * report whether a user is signed in and what their email is. A new client is built from the
 * stored options on each call. The only state kept between calls is the options and the in-flight
 * interactive tasks. SignInAsync tries a silent token first and falls back to the interactive flow
 * when MSAL asks for UI. It switches to the password-reset flow when the exception message
 * contains a specific B2C code. Each interactive flow has its own lock and shared pending task, so
 * concurrent callers join one dialog instead of opening several.
 */
using System; 
using System.Collections.Generic; 
using System.Diagnostics.CodeAnalysis; 
using System.Globalization; 
using System.IdentityModel.Tokens.Jwt; 
using System.Linq; 
using System.Threading.Tasks; 
using Microsoft.AppCenter.Crashes; 
using Microsoft.Extensions.Options; 
using Microsoft.Identity.Client; 
using Galrivan.ObbeZo.App.Client.Authentication; 
using Galrivan.ObbeZo.App.Implementation.Authentication; 
using Galrivan.ObbeZo.App.Implementation.Helpers; 
using Galrivan.ObbeZo.App.Implementation.Model; 
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Forms.Authentication
{
    /// <summary>
    /// Handles the authentication.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AuthenticationService : IAuthenticationService
    {
        #region Fields
        /// <summary>
        /// Read once in the constructor and used by every GetClient call for the client id,
        /// authorities, scopes, policy name and keychain group.
        /// </summary>
        private readonly AzureAdOptions _azureAdOptions;
        /// <summary>
        /// Pending sign-up operation shared by concurrent callers, or null when none is running. It
        /// is only read or written under _signUpInteractivelyAsyncLockObject.
        /// </summary>
        private Task<AuthenticationResult> _signUpInteractivelyAsyncTask;
        /// <summary>
        /// Pending interactive sign-in shared by concurrent callers, or null when none is running.
        /// It is guarded by _signInInteractivelyAsyncLockObject.
        /// </summary>
        private Task<AuthenticationResult> _signInInteractivelyAsyncTask;
        /// <summary>
        /// Pending password-reset flow shared by concurrent callers, or null when none is running.
        /// It is guarded by _resetPasswordAsyncLockObject.
        /// </summary>
        private Task<AuthenticationResult> _resetPasswordAsyncTask;

        /// <summary>
        /// One lock per task field, so the sign-up, sign-in and reset flows never wait on each
        /// other.
        /// </summary>
        private readonly object _signUpInteractivelyAsyncLockObject = new();
        private readonly object _signInInteractivelyAsyncLockObject = new();
        private readonly object _resetPasswordAsyncLockObject = new();
        #endregion

        #region Events
        /// <summary>
        /// An event where a user login occurs
        /// </summary>
        public event EventHandler UserSignedInInteractively;
        /// <summary>
        /// An event, where the login happens silently
        /// </summary>
        public event EventHandler UserSignedInSilently;
        /// <summary>
        /// And event, where the sign out was successful
        /// </summary>
        public event EventHandler<UserSignedOutEventArgs> UserSignedOut;
        #endregion

        #region Properties
        /// <summary>
        /// The email of the current user.
        /// </summary>
        /// <value>The email.</value>
        public string Email
        {
            get
            {
                try
                {
                    if (IsSignedIn)
                    {
                        // Blocks synchronously on the full SignInAsync path, so reading this
                        // property can open the interactive sign-in UI if the silent attempt needs
                        // it.
                        var authResult = SignInAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                        // The token is parsed without validation, only to read its claims. If
                        // SignInAsync failed and returned no token, this throws, and the getter
                        // falls back to an empty string.
                        var accessToken = new JwtSecurityTokenHandler().ReadJwtToken(authResult.AccessToken);
                        // First throws when the token has no claim of this type; that is tracked
                        // and also yields an empty string.
                        return accessToken.Claims
                                          .First(claim => claim.Type == "signInNames.emailAddress").Value;
                    }
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Check whether the user is signed in or not.
        /// </summary>
        /// <value><c>true</c> if this instance is signed in; otherwise, <c>false</c>.</value>
        public bool IsSignedIn
        {
            get
            {
                try
                {
                    // True when a freshly built client reports at least one cached account. The
                    // call blocks the calling thread, and any error is tracked and treated as
                    // signed out.
                    return GetCurrentAccountsForProperties().Any();
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                    return false;
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Galrivan.ObbeZo.App.Forms.Authentication.AuthenticationService"/> class.
        /// </summary>
        /// <param name="azureAdOptions">Azure ad options.</param>
        public AuthenticationService(IOptions<AzureAdOptions> azureAdOptions)
        {
            // Throws ArgumentNullException both when the options wrapper is null and when its
            // Value is null.
            _azureAdOptions = azureAdOptions?.Value??throw new ArgumentNullException(nameof(azureAdOptions));
        }
        #endregion

        #region IAuthenticationService
        /// <summary>
        /// Signs up asynchronously.
        /// </summary>
        /// <returns>The sign-in result.</returns>
        public async Task<SignInResult> SignUpAsync()
        {
            // Runs outside the try block, so any exception it throws reaches the caller instead of
            // becoming an empty result.
            ConnectivityHelper.CheckInternet();

            try
            {
                // Any failure of the interactive flow is tracked and turned into a SignInResult
                // with a null token rather than thrown.
                return ProcessAuthenticationResult(await SignUpInteractivelyAsync().ConfigureAwait(false));
            }
            catch (Exception exception)
            {
                Crashes.TrackError(exception);
                return ProcessAuthenticationResult(null);
            }
        }
        /// <summary>
        /// Signs in asynchronously.
        /// </summary>
        /// <returns>The sign-in result.</returns>
        public async Task<SignInResult> SignInAsync()
        {
            ConnectivityHelper.CheckInternet();

            try
            {
                AuthenticationResult authResult;
                try
                {
                    // Only MsalUiRequiredException leads to the interactive flow. Any other silent
                    // failure goes straight to the outer catch.
                    authResult = await AcquireTokenSilentAsync().ConfigureAwait(false);
                }
                catch (MsalUiRequiredException)
                {
                    authResult = await SignInInteractivelyAsync().ConfigureAwait(false);
                }

                return ProcessAuthenticationResult(authResult);
            }
            catch (Exception exception)
            {
                // Matched on message text. When the code is present, the error is not tracked, and
                // the caller gets whatever the reset flow returns.
                if (exception.Message.Contains("AADB2C90118"))
                {
                    return await ResetPasswordAsync().ConfigureAwait(false);
                }

                Crashes.TrackError(exception);
                return ProcessAuthenticationResult(null);
            }
        }
        /// <summary>
        /// Signs out asynchronously.
        /// </summary>
        public async Task SignOutAsync(Boolean stayOnPage = false)
        {
            // Removes cached accounts one at a time, re-reading the list after each removal until
            // it is empty. UserSignedOut is raised only if every removal succeeds, with stayOnPage
            // passed through in the event args.
            var client = GetClient();
            var accounts = await client.GetAccountsAsync().ConfigureAwait(false);

            while (accounts.Any())
            {
                await client.RemoveAsync(accounts.FirstOrDefault()).ConfigureAwait(false);
                accounts = await client.GetAccountsAsync().ConfigureAwait(false);
            }

            OnUserSignedOut(new UserSignedOutEventArgs(stayOnPage));
        }
        #endregion

        #region Private Helpers
        private IEnumerable<IAccount> GetCurrentAccountsForProperties()
        {
            // Sync-over-async wrapper so the property getters can query accounts without being
            // async.
            return GetClient().GetAccountsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Starts or joins the reset flow against the reset authority. Every path that returns
        /// gives a SignInResult with a null token, whether the reset succeeded or not, so the
        /// caller still has to sign in afterwards.
        /// </summary>
        private async Task<SignInResult> ResetPasswordAsync()
        {
            ConnectivityHelper.CheckInternet();
            var client = GetClient();
            try
            {
                Task<AuthenticationResult> resetPasswordAsyncTask;
                // The first caller creates the reset task. Callers arriving while it is still
                // pending reuse it, so only one reset dialog is shown.
                lock (_resetPasswordAsyncLockObject)
                {
                    if (_resetPasswordAsyncTask == null)
                    {
                        _resetPasswordAsyncTask = client.AcquireTokenInteractive(_azureAdOptions.Scopes)
                                                        .WithPrompt(Prompt.NoPrompt)
                                                        .WithAuthority(_azureAdOptions.AuthorityPasswordReset, true)
                                                        .WithParentActivityOrWindow(App.ParentWindow)
                                                        .WithExtraQueryParameters(new Dictionary<string, string>
                                                        {
                                                            { "ui_locales", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName }
                                                        })
                                                        .WithUseEmbeddedWebView(true)
                                                        .ExecuteAsync();
                    }

                    resetPasswordAsyncTask = _resetPasswordAsyncTask;
                }
                try
                {
                    // Exceptions from the reset flow are swallowed here without being tracked;
                    // only failures outside this block reach Crashes.TrackError.
                    await resetPasswordAsyncTask.ConfigureAwait(false);
                }
                catch (Exception)
                {
                }
                finally
                {
                    lock (_resetPasswordAsyncLockObject)
                    {
                        // The field is cleared only if it still holds the task this caller
                        // awaited, so a newer flow started after it was reset is left in place.
                        if (_resetPasswordAsyncTask == resetPasswordAsyncTask)
                        {
                            _resetPasswordAsyncTask = null;
                        }
                    }
                }
                return ProcessAuthenticationResult(null);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                return ProcessAuthenticationResult(null);
            }
        }

        private async Task<AuthenticationResult> AcquireTokenSilentAsync()
        {
            var client = GetClient();
            var accounts = await client.GetAccountsAsync().ConfigureAwait(false);
            // When no cached account matches the sign-up/sign-in policy, a null account is passed.
            // MSAL then throws MsalUiRequiredException, which sends SignInAsync to the interactive
            // flow.
            var authResult = await client.AcquireTokenSilent(_azureAdOptions.Scopes,
                                                             GetAccountByPolicy(accounts, _azureAdOptions.PolicySignUpSignIn))
                                         .WithB2CAuthority(_azureAdOptions.AuthoritySignInSignUp)
                                         .ExecuteAsync()
                                         .ConfigureAwait(false);
            // Raised only after a silent token was obtained. A thrown exception skips it.
            OnUserSignedInSilently(EventArgs.Empty);
            return authResult;
        }

        private async Task<AuthenticationResult> SignInInteractivelyAsync()
        {
            // Starts as null so the finally block is harmless if GetAccountsAsync throws before a
            // task is chosen. A null local then clears the field only if it is already null.
            Task<AuthenticationResult> signInInteractivelyAsyncTask = null;

            AuthenticationResult result;
            try
            {
                var client = GetClient();
                var accounts = await client.GetAccountsAsync().ConfigureAwait(false);
                lock (_signInInteractivelyAsyncLockObject)
                {
                    if (_signInInteractivelyAsyncTask == null)
                    {
                        // Pre-selects the cached account matching the sign-up/sign-in policy, or
                        // none. The UI language is passed as the two-letter code of the current UI
                        // culture.
                        _signInInteractivelyAsyncTask = client.AcquireTokenInteractive(_azureAdOptions.Scopes)
                                                              .WithAccount(GetAccountByPolicy(accounts, _azureAdOptions.PolicySignUpSignIn))
                                                              .WithExtraQueryParameters(new Dictionary<string, string>
                                                              {
                                                                  { "ui_locales", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName }
                                                              })
                                                              .WithUseEmbeddedWebView(true)
                                                              .WithParentActivityOrWindow(App.ParentWindow)
                                                              .ExecuteAsync();
                    }

                    signInInteractivelyAsyncTask = _signInInteractivelyAsyncTask;
                }

                // Concurrent callers await the same task and receive the same result. Each of them
                // then raises UserSignedInInteractively separately.
                result = await signInInteractivelyAsyncTask.ConfigureAwait(false);
            }
            finally
            {
                lock (_signInInteractivelyAsyncLockObject)
                {
                    if (_signInInteractivelyAsyncTask == signInInteractivelyAsyncTask)
                    {
                        _signInInteractivelyAsyncTask = null;
                    }
                }
            }

            // Not reached when the interactive flow throws, because the exception leaves the
            // method after the finally block.
            OnUserSignedInInteractively(EventArgs.Empty);
            return result;
        }

        private async Task<AuthenticationResult> SignUpInteractivelyAsync()
        {
            var client = GetClient();
            // Unlike sign-in, the account lookup happens before the try block. An error here
            // leaves the shared task field untouched.
            var accounts = await client.GetAccountsAsync().ConfigureAwait(false);

            Task<AuthenticationResult> signUpInteractivelyAsyncTask;

            lock (_signUpInteractivelyAsyncLockObject)
            {
                if (_signUpInteractivelyAsyncTask == null)
                {
                    // Same request as interactive sign-in apart from the added domain_hint
                    // parameter. It uses its own task field, so a sign-up and a sign-in can be
                    // pending at once.
                    _signUpInteractivelyAsyncTask = client.AcquireTokenInteractive(_azureAdOptions.Scopes)
                                                          .WithAccount(GetAccountByPolicy(accounts, _azureAdOptions.PolicySignUpSignIn))
                                                          .WithExtraQueryParameters(new Dictionary<string, string>
                                                          {
                                                              { "domain_hint", "signup" },
                                                              { "ui_locales", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName }
                                                          })
                                                          .WithParentActivityOrWindow(App.ParentWindow)
                                                          .WithUseEmbeddedWebView(true)
                                                          .ExecuteAsync();
                }

                signUpInteractivelyAsyncTask = _signUpInteractivelyAsyncTask;
            }

            AuthenticationResult result;
            try
            {
                result = await signUpInteractivelyAsyncTask.ConfigureAwait(false);
            }
            finally
            {
                lock (_signUpInteractivelyAsyncLockObject)
                {
                    if (_signUpInteractivelyAsyncTask == signUpInteractivelyAsyncTask)
                    {
                        _signUpInteractivelyAsyncTask = null;
                    }
                }
            }

            // A completed sign-up raises the same event as an interactive sign-in.
            OnUserSignedInInteractively(EventArgs.Empty);

            return result;
        }

        private static IAccount GetAccountByPolicy(IEnumerable<IAccount> accounts, string policy)
        {
            // Compares only the part of ObjectId before the first '.', or the whole id when there
            // is no dot, against the policy name, ignoring case. For example, id
            // "abc-b2c_1_x.tenant" with policy "B2C_1_X" gives "abc-b2c_1_x", which ends with the
            // policy and matches. The first match is returned, or null when there is none.
            return accounts.Select(account => new { account, userIdentifier = account.HomeAccountId.ObjectId.Split('.')[0] })
                           .Where(b => b.userIdentifier.EndsWith(policy, StringComparison.OrdinalIgnoreCase))
                           .Select(b => b.account).FirstOrDefault();
        }

        private static SignInResult ProcessAuthenticationResult(AuthenticationResult authResult)
        {
            // A null result or a null token both produce a SignInResult whose token is null.
            return new SignInResult(authResult?.AccessToken);
        }

        /// <summary>
        /// Get PublicClientApplication.
        /// </summary>
        /// <returns>The client.</returns>
        private IPublicClientApplication GetClient()
        {
            // The wildcard keychain group is used only when RUNNING_IN_APP_CENTER is exactly "1".
            // Otherwise the configured group applies.
            string keyChainGroup = IsRunningInAppCenterTestOnAppleDevice()
                ? "*"
                : _azureAdOptions.IosKeyChainGroup;

            return PublicClientApplicationBuilder.Create(_azureAdOptions.ClientId)
                                                 .WithB2CAuthority(_azureAdOptions.AuthoritySignInSignUp)
                                                 .WithIosKeychainSecurityGroup(keyChainGroup)
                                                 .WithRedirectUri($"msal{_azureAdOptions.ClientId}://auth")
                                                 .Build();
        }

        private static bool IsRunningInAppCenterTestOnAppleDevice()
        {
            // Ordinal comparison, so an unset variable or any value other than "1" returns false.
            return System.Environment.GetEnvironmentVariable("RUNNING_IN_APP_CENTER") == "1";
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Raises the user signed in interactive event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected void OnUserSignedInInteractively(EventArgs e) => UserSignedInInteractively?.Invoke(this, e);
        /// <summary>
        /// Raises the user signed in silently event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected void OnUserSignedInSilently(EventArgs e) => UserSignedInSilently?.Invoke(this, e);
        /// <summary>
        /// Raises the user signed out event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected void OnUserSignedOut(UserSignedOutEventArgs e) => UserSignedOut?.Invoke(this, e);
        #endregion
    }
}
