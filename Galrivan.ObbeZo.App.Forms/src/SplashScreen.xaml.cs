/*
 * Picks the first page shown at launch and navigates to it from a background task. The constructor
 * resolves five services from the shared service provider and starts a loop that runs the startup
 * sequence until it completes without throwing. That sequence checks the app version first. It
 * then chooses the main page when the user is signed in, onboarding when onboarding is not
 * completed, and the identity page otherwise; each push runs on the main thread.
 */
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Services;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class SplashScreen : BaseContentPage
    {
        /// <summary>
        /// Resolved once in the constructor; GetService returns null for an unregistered service,
        /// so each must be registered in Startup.ServiceProvider before this page is created.
        /// </summary>
        private readonly IAuthenticationService _authenticationService;
        private readonly IUserAppConfigRetryService _userAppConfigRetryService;
        private readonly IPreferencesService _preferencesService;
        private readonly INotifications _notifications;
        private readonly IAppVersionCheckService _appVersionCheckService;

        public SplashScreen()
        {
            InitializeComponent();

            _authenticationService = Startup.ServiceProvider.GetService<IAuthenticationService>();
            _userAppConfigRetryService = Startup.ServiceProvider.GetService<IUserAppConfigRetryService>();
            _preferencesService = Startup.ServiceProvider.GetService<IPreferencesService>();
            _notifications = Startup.ServiceProvider.GetService<INotifications>();
            _appVersionCheckService = Startup.ServiceProvider.GetService<IAppVersionCheckService>();

            // The constructor returns before navigation runs, so startup work never blocks page
            // creation; a failure in this task is recorded and the user is asked to retry.
            _ = Task.Run(async () =>
            {
                // The loop has no retry limit or delay: after a failure the next attempt starts
                // only once the user dismisses the alert, because the alert task is awaited.
                while (true)
                {
                    try
                    {
                        await SetupNavigationAndDisplayCorrectStartPage();
                        return;
                    }
                    catch (Exception ex)
                    {
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                        await MainThread.InvokeOnMainThreadAsync(() => DisplayAlert(AppResources.InitializeUserAppConfigFailed_Title, AppResources.TechnicalError, AppResources.TryAgain));
                    }
                }
            });
        }

        /// <summary>
        /// Any exception from the version check or a page push propagates to the retry loop in the
        /// constructor, while setup failures for a signed-in user are absorbed below.
        /// </summary>
        private async Task SetupNavigationAndDisplayCorrectStartPage()
        {
            // Check version before anything else - block app if version not supported
            if (!await _appVersionCheckService.IsAppVersionSupportedAsync())
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await Navigation.PushAndClearNavigationStackAsync(new Pages.UpdateRequiredPage()).ConfigureAwait(false);
                }).ConfigureAwait(false);
                return;
            }

            // Signed-in state is checked before onboarding, so a signed-in user reaches the main
            // page even when onboarding is not marked completed.
            if (_authenticationService.IsSignedIn)
            {
                try
                {
                    // Initialize config and register device for notifications when app is opened while signed in.
                    await _userAppConfigRetryService.Initialize().ConfigureAwait(false);
                    // Runs only if Initialize completed, since an exception there jumps straight
                    // to the catch.
                    await _notifications.RegisterDeviceAsync().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // The error is recorded but not rethrown, so the main page still opens when
                    // config initialization or device registration fails.
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                }

                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await Navigation.PushAndClearNavigationStackAsync(new MainPage(Implementation.Model.Notices.HandleNewNotices.OnAppStartup)).ConfigureAwait(false);
                }).ConfigureAwait(false);
            }
            else if (!_preferencesService.OnboardingCompleted)
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await Navigation.PushAndClearNavigationStackAsync(new OnboardingPage()).ConfigureAwait(false);
                }).ConfigureAwait(false);
            }
            else
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await Navigation.PushAndClearNavigationStackAsync(new IdentityPage()).ConfigureAwait(false);
                }).ConfigureAwait(false);
            }
        }
    }
}
