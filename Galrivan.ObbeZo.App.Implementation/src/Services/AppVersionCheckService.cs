/*
 * Decides whether the installed app version is still supported and whether to remind the user
 * about a newer release. Both checks compare System.Version values built from the current version
 * without appendix. The support check first tries to refresh the stored minimum version from the
 * anonymous user app config. The reminder check only reads the stored app settings response.
 */
using System;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Implementation.Business;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class AppVersionCheckService : IAppVersionCheckService {
    private readonly IVersionTrackingService _versionTrackingService;
    private readonly IUserAppConfig _userAppConfig;
    private readonly IPreferencesService _preferencesService;

    public AppVersionCheckService(IVersionTrackingService versionTrackingService, IUserAppConfig userAppConfig, IPreferencesService preferencesService) {
        _versionTrackingService = versionTrackingService;
        _userAppConfig = userAppConfig;
        _preferencesService = preferencesService;
    }

    /// <summary>
    /// If fetching the config fails, or it has no minimum version, the minimum stored earlier is
    /// used. Example: current "2.3.1" against minimum "2.4" gives false. Note that Version treats
    /// "2.4" as less than "2.4.0", because an absent build number counts as -1.
    /// </summary>
    public async Task<bool> IsAppVersionSupportedAsync() {
        try {
            string minVersion = (await _userAppConfig.RetrieveUserAppConfigAnonymousAsync().ConfigureAwait(continueOnCapturedContext: false)).AppSettings.MinimumSupportedAppVersion;
            // A null minimum leaves the stored value unchanged, so the last known minimum stays in
            // force.
            if (minVersion != null) {
                _preferencesService.MinimumAppVersion = minVersion;
            }
        }
        catch (Exception) {
        }

        Version currentVersion = new Version(_versionTrackingService.CurrentVersionWithoutAppendix);
        Version minimumVersion = new Version(_preferencesService.MinimumAppVersion);

        return currentVersion >= minimumVersion;
    }

    public bool ShouldShowAppUpdateReminder() {
        // With no stored settings or no last released version, no reminder is shown. This also
        // avoids constructing a Version from null.
        if (_preferencesService.AppSettingsResponseData?.LastReleasedAppVersion == null) {
            return false;
        }

        Version currentVersion = new Version(_versionTrackingService.CurrentVersionWithoutAppendix);
        Version lastReleasedVersion = new Version(_preferencesService.AppSettingsResponseData.LastReleasedAppVersion);

        // Both conditions must hold. The server flag enables the reminder, and the installed
        // version must be strictly older. Example: "3.1.0" against "3.2.0" shows it when the flag
        // is set.
        return _preferencesService.AppSettingsResponseData.ShowAppUpdateReminder && currentVersion < lastReleasedVersion;
    }
}
