/*
 * Checks the app version service against fakes for the installed version, the back office app
 * config and the stored preferences. The first theory compares the installed version with a
 * minimum fetched from the back office. It expects the fetched minimum to be stored, or the stored
 * one to be kept when the fetch fails. The second theory decides the update reminder from the
 * stored app settings alone.
 */
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class AppVersionCheckTests
{
    /// <summary>
    /// 2.10.0 against 2.9 passes only if the parts compare as numbers, since as text 2.10 sorts
    /// before 2.9. The null row falls back to the stored minimum of 1.10, which 1.9.0 does not
    /// reach.
    /// </summary>
    [Theory]
    [InlineData("2.10.0", "2.9", true)]
    [InlineData("1.9.0", "1.10", false)]
    [InlineData("1.9.0", null, false)]
    public async Task ComparesVersionsAsNumbersAndKeepsTheLastKnownMinimum(string current, string? minimum, bool supported)
    {
        var preferences = new FakePreferences { MinimumAppVersion = "1.10" };
        var service = new AppVersionCheckService(new FakeVersion(current), new FakeUserAppConfig(minimum), preferences);

        Assert.Equal(supported, await service.IsAppVersionSupportedAsync());
        Assert.Equal(minimum ?? "1.10", preferences.MinimumAppVersion);
    }

    /// <summary>
    /// With 1.1.0 installed, the reminder shows only when the stored last released version is newer
    /// and the reminder flag is on. A missing or equal version gives no reminder.
    /// </summary>
    [Theory]
    [InlineData(null, true, false)]
    [InlineData("1.2.0", true, true)]
    [InlineData("1.2.0", false, false)]
    [InlineData("1.1.0", true, false)]
    public void RemindsOnlyWhenANewerVersionIsReleasedAndAsked(string? lastReleased, bool remind, bool expected)
    {
        var preferences = new FakePreferences
        {
            AppSettingsResponseData = new AppSettingsResponseData { LastReleasedAppVersion = lastReleased, ShowAppUpdateReminder = remind }
        };
        var service = new AppVersionCheckService(new FakeVersion("1.1.0"), new FakeUserAppConfig(null), preferences);

        Assert.Equal(expected, service.ShouldShowAppUpdateReminder());
    }

    private sealed class FakeVersion(string version) : IVersionTrackingService
    {
        public string CurrentVersion => version;
        public string CurrentVersionWithoutAppendix => version;
    }

    /// <summary>A null minimum stands for a back office that cannot be reached.</summary>
    private sealed class FakeUserAppConfig(string? minimum) : IUserAppConfig
    {
        /// <summary>
        /// The exception is thrown when the method is called, not carried in a returned task, so
        /// the service must handle a throwing call for the null row to pass.
        /// </summary>
        public Task<AppConfigResponseDataAnonymous> RetrieveUserAppConfigAnonymousAsync() => minimum == null
            ? throw new HttpRequestException()
            : Task.FromResult(new AppConfigResponseDataAnonymous { AppSettings = new AppSettingsResponseDataAnonymous { MinimumSupportedAppVersion = minimum } });
        /// <summary>
        /// Members these tests don't need throw, so any unexpected call from the service fails the
        /// test.
        /// </summary>
        public Task<AppConfigResponseData> RetrieveUserAppConfigAsync() => throw new NotSupportedException();
        public Task PutDocumentUpdatesKeyAsync(string key) => throw new NotSupportedException();
        public Task PutWhatIsNewKeyAsync(string key) => throw new NotSupportedException();
    }

    private sealed class FakePreferences : IPreferencesService
    {
        public bool ShowDetailsInTripExportSelected { get; set; }
        public bool OnboardingCompleted { get; set; }
        public string NotificationsToken { get; set; } = "";
        public AppThemeOptions UserAppTheme { get; set; }
        public AppSettingsResponseData AppSettingsResponseData { get; set; } = null!;
        public Money? PreviousBalance { get; set; }
        public OvPasDetails OvPasDetails { get; set; } = null!;
        public IDictionary<string, bool> UserFeatureFlags { get; set; } = null!;
        public string MinimumAppVersion { get; set; } = "";
        public IDictionary<Guid, DateTimeOffset> DebtSettlements { get; set; } = null!;
        public void Remove(Func<IPreferencesService, string> keySelector) => throw new NotSupportedException();
        public void AddDebtSettlement(Guid xbot, DateTimeOffset timestamp) => throw new NotSupportedException();
        public void ClearExpiredDebtSettlements() => throw new NotSupportedException();
    }
}
