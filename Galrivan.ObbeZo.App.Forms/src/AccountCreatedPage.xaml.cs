/*
 * After account creation, initializes app configuration and registers the device for notifications
 * when the user skips or presses back, then pushes the main page and removes this page on the main
 * thread. A flag stops repeated taps from running this twice. Failures are sent to crash tracking,
 * and navigation still proceeds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Services;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Notices;

namespace Galrivan.ObbeZo.App.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    public partial class AccountCreatedPage
    {
        private readonly IUserAppConfigRetryService _userAppConfigRetryService;
        private readonly INotifications _notifications;
        /// <summary>
        /// Set once and never cleared, so every later skip request returns immediately.
        /// </summary>
        private bool _skipping;

        public AccountCreatedPage()
        {
            InitializeComponent();
            _userAppConfigRetryService = Startup.ServiceProvider.GetService<IUserAppConfigRetryService>();
            _notifications = Startup.ServiceProvider.GetService<INotifications>();
        }

        private async void Skip(object sender, EventArgs e)
        {
            await Skip().ConfigureAwait(false);
        }

        private async Task Skip()
        {
            if (_skipping)
            {
                return;
            }
            _skipping = true;
            try
            {
                await _userAppConfigRetryService.Initialize().ConfigureAwait(false);
                await _notifications.RegisterDeviceAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }

            // Navigation must run on the UI thread, and the awaits above may resume on another
            // thread because of ConfigureAwait(false).
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await Navigation.PushAsync(new MainPage(HandleNewNotices.ShowSheet)).ConfigureAwait(false);
                // Removing this page after the push keeps it out of the back stack beneath the
                // main page.
                MainThread.BeginInvokeOnMainThread(() => { Navigation.RemovePage(this); });
            }).ConfigureAwait(false);
        }

        protected override bool OnBackButtonPressed()
        {
            // Not awaited. Returning true consumes the back press, so it skips forward instead of
            // leaving the page.
            Skip();
            return true;
        }
    }
}
