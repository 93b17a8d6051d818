/*
 * Drives the sign-in page. OnSignInAsync shows a busy state and calls the authentication service,
 * and when an access token comes back it raises Continue so the subscriber can move on. On success
 * the busy state is kept for a delay before the login view is shown again; otherwise it is cleared
 * at once. The constructor also fills in the environment name and version text, and a static
 * margin scales an animation offset to the screen height.
 */
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Model;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages
{
    public class IdentityPageViewModel : BasePageWithNoticesViewModel
    {
        private const int MarginDivider = 5;
        /// <summary>
        /// Default delay in milliseconds used by the public constructor. The internal constructor
        /// accepts another value, for example 0.
        /// </summary>
        internal const int AnimationDelay = 2000;

        private readonly IAuthenticationService _authenticationService;
        private readonly IVersionTrackingService _versionTrackingService;
        private readonly ObbeZoApiConfiguration _configuration;
        private readonly int _animationDelay;

        public event EventHandler<AuthenticationActionEventArgs> Continue;

        private bool _busyWithSignIn;

        public bool BusyWithSignIn
        {
            get => _busyWithSignIn;
            set
            {
                SetProperty(ref _busyWithSignIn, value);
                OnPropertyChanged(nameof(HideLoginView));
            }
        }

        /// <summary>
        /// The inverse of BusyWithSignIn. The BusyWithSignIn setter raises the change notification
        /// for this property too.
        /// </summary>
        public bool HideLoginView => !BusyWithSignIn;

        /// <summary>
        /// This property and AppVersion are set once from the constructor without change
        /// notification, so bindings read the values present when they attach.
        /// </summary>
        public string AppEnvironment { get; set; }

        public string AppVersion { get; set; }

        public IdentityPageViewModel(NoticesViewModel noticesViewModel,
                                     IAuthenticationService authenticationService,
                                     IAnalyticsService analyticsService,
                                     IVersionTrackingService versionTrackingService,
                                     ObbeZoApiConfiguration configuration)
            : this(noticesViewModel, authenticationService, analyticsService, versionTrackingService, configuration, AnimationDelay)
        {
        }

        internal IdentityPageViewModel(NoticesViewModel noticesViewModel,
                                     IAuthenticationService authenticationService,
                                     IAnalyticsService analyticsService,
                                     IVersionTrackingService versionTrackingService,
                                     ObbeZoApiConfiguration configuration,
                                     int animationDelay) : base(noticesViewModel, analyticsService)
        {
            _authenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
            _versionTrackingService = versionTrackingService ?? throw new ArgumentNullException(nameof(versionTrackingService));
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            _animationDelay = animationDelay;
            SetVersionAndEnvironment();
        }

        public async Task OnSignInAsync()
        {
            BusyWithSignIn = true;

            SignInResult result = null;
            try
            {
                // If SignInAsync throws, result stays null. The finally block then resets the busy
                // state, and the exception still propagates to the caller.
                result = await _authenticationService.SignInAsync().ConfigureAwait(false);
            }
            finally
            {
                // A sign-in that throws (e.g. no internet) shows the login view again.
                HandleResult(result, AuthenticationAction.SignIn);
            }
        }

        private void HandleResult(SignInResult signInResult, AuthenticationAction authenticationAction)
        {
            if (signInResult?.AccessToken != null)
            {
                // Continue is raised immediately, while the busy flag stays set for
                // _animationDelay milliseconds and keeps the login view hidden. The continuation
                // then clears the flag on a thread-pool thread.
                Task.Delay(_animationDelay).ContinueWith(task =>
                {
                    BusyWithSignIn = false;
                });
                Continue?.Invoke(this, new AuthenticationActionEventArgs
                {
                    AuthenticationAction = authenticationAction
                });
            }
            else
            {
                // A null result and a result without an AccessToken are handled the same way: the
                // login view is shown again and Continue is not raised.
                BusyWithSignIn = false;
            }
        }

        private void SetVersionAndEnvironment()
        {
            AppEnvironment = _configuration.ApiOptions.EnvironmentName;
            AppVersion = AppResources.Version + " " + _versionTrackingService.CurrentVersion;
        }

        /// <summary>
        /// Read from the current display on every access. It shifts the animation upward by 0.4 of
        /// a fifth of the screen height.
        /// </summary>
        public static Thickness AnimationMargin => GetThickness(-0.4);

        private static Thickness GetThickness(double multiplier)
        {
            // Dividing the pixel height by the density gives device-independent units; a fifth of
            // that is then scaled by the multiplier. For example, a 2400 px display at density 3
            // gives 2400/3/5*-0.4 = -64 as the top margin.
            return new Thickness(0.0, DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / MarginDivider * multiplier, 0.0, 0.0);
        }
    }
}
