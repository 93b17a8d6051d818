/*
 * Drives the notification settings page view model against one fake that plays the back office,
 * push permission, device info, feature flags and dialog. The fake returns three cards and the
 * first four notification types, and each type lists all three cards as enabled. The test reads
 * the per-type card lists, unticks one card and saves. It then tries to turn off bad debt
 * notifications and declines the dialog.
 */
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

/// <summary>The notification settings page: which cards each type lists, and what one ticked card changes in the saved preferences.</summary>
public class NotificationPreferencesTests
{
    /// <summary>
    /// The GUIDs are new on each run; the test only compares them by identity.
    /// </summary>
    private static readonly Guid Bankpas = Guid.NewGuid(), OvPas = Guid.NewGuid(), Retired = Guid.NewGuid();

    [Fact]
    public async Task EachTypeListsItsCardsAndATickedCardChangesOnlyItsOwnSetting()
    {
        var backOffice = new BackOffice();
        var page = new NotificationSettingsPageViewModel(backOffice, backOffice, backOffice, new AnalyticsService(), backOffice, backOffice, backOffice);
        // Execute returns nothing to await, so the assertions right after it rely on the fakes
        // answering with completed tasks.
        page.RetrieveNotificationPreferencesCommand.Execute(null);

        // The retired card is left out of every list. Check-out lists the active cards by their
        // personalization Order, 1 then 2. Bad debt lists only the Emv card, and low balance only
        // the PhysicalEmvClt card.
        Assert.Equal([OvPas, Bankpas], page.CheckOutNotificationPerToken.Select(t => t.Id));
        Assert.Equal([Bankpas], page.BadDebtNotificationPerToken.Select(t => t.Id));
        Assert.Equal([OvPas], page.LowBalanceNotificationPerToken.Select(t => t.Id));
        Assert.True(page.LowBalancePreferencesVisible);

        page.CheckOutNotificationPerToken.Single(t => t.Id == Bankpas).Enabled = false;
        await page.UpdateCheckOutNotificationForTokenAsync(Bankpas);
        // Flattens the saved request into one entry per type and card.
        var saved = backOffice.Saved.Preferences.SelectMany(p => p.Tokens.Select(t => (p.NotificationType, t.Xbot, t.Enabled))).ToList();
        // Four types times two active cards gives 8, because the retired card's settings are not
        // sent; only the unticked check-out setting is false.
        Assert.Equal(8, saved.Count);
        Assert.DoesNotContain(saved, s => s.Xbot == Retired);
        Assert.Equal((NotificationType.Checkout, Bankpas, false), saved.Single(s => !s.Enabled));

        // Turning off bad debt asks first: declined, the box stays on and nothing is saved.
        backOffice.Saved = null;
        page.BadDebtNotificationPerToken.Single().Enabled = false;
        await page.UpdateBadDebtNotificationForTokenAsync(Bankpas);
        Assert.Null(backOffice.Saved);
        Assert.True(page.BadDebtNotificationPerToken.Single().Enabled);
    }

    private sealed class BackOffice : INotifications, IPushNotificationPermissionReaderService, IPushNotificationPermissionService, IDeviceInfoService, IFeatureFlagService, IDialog
    {
        /// <summary>
        /// Holds the last request passed to UpdateNotificationPreferencesAsync; null means nothing
        /// was saved since it was cleared.
        /// </summary>
        public NotificationPreferences Saved;

        public Task<NotificationPreferencesWithTokenDetails> RetrieveNotificationPreferencesAsync() => Task.FromResult(new NotificationPreferencesWithTokenDetails
        {
            TokenDetails =
            [
                new TokenSummary { Xbot = Bankpas, MediumType = MediumType.Emv, Status = MediumStatus.Active, Personalization = new() { Name = "Bankpas", Order = 2 } },
                new TokenSummary { Xbot = Retired, MediumType = MediumType.Emv, Status = MediumStatus.Retired, Personalization = new() { Name = "Oud", Order = 0 } },
                new TokenSummary { Xbot = OvPas, MediumType = MediumType.PhysicalEmvClt, Status = MediumStatus.Active, Personalization = new() { Name = "OV-pas", Order = 1 } },
            ],
            Preferences = Enum.GetValues<NotificationType>().Take(4).Select(type => new NotificationTypePreference
            {
                NotificationType = type, Enabled = true, Tokens = new[] { Bankpas, Retired, OvPas }.Select(xbot => new NotificationTokenSetting { Xbot = xbot, Enabled = true }).ToList()
            }).ToList()
        });

        public async Task<NotificationPreferencesWithTokenDetails> UpdateNotificationPreferencesAsync(NotificationPreferences notificationPreferences)
        {
            Saved = notificationPreferences;
            return (NotificationPreferencesWithTokenDetails)notificationPreferences;
        }

        public Task DeregisterDeviceAsync() => Task.CompletedTask;
        public Task RegisterDeviceAsync() => Task.CompletedTask;
        public Task<NotificationPreferencesWithTokenDetails> UpdateTokenNotificationPreferencesAsync(Guid xbot, TokenNotificationPreferences notificationPreferences) => throw new NotImplementedException();
        public Task<bool> RetrievePermissionEnabledAsync() => Task.FromResult(true);
        public void GoToNotificationSettings() { }
        public Task InitializeNotificationsAsync() => Task.CompletedTask;
        public Task<bool> AskForPermissionAsync() => Task.FromResult(true);
        public string Platform { get; set; }
        public Language AppLanguage { get; set; }
        public bool IsEnabled(FeatureFlags flag) => true;
        public Task InitializeFeatureFlagsAsync(ICollection<FeatureFlagsResponseData> featureFlagsResponseData) => Task.CompletedTask;
        public void ClearFeatureFlagsData() { }
        public event EventHandler OnInitializationCompleted { add { } remove { } }
        public bool OpenCardsOverviewPage() => true;
        public bool GoogleOrAppleOvPasPilotEnabled() => true;
        public Task ShowConfirmDialogAsync(string title, string message, string okText) => Task.CompletedTask;
        /// <summary>
        /// Every two-button dialog is answered with cancel, which is what declines the bad debt
        /// change.
        /// </summary>
        public Task<bool> ShowDialogAsync(string title, string message, string okText, string cancelText) => Task.FromResult(false);
    }
}
