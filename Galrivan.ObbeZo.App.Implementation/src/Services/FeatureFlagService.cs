/*
 * Stores server feature flags in preferences and answers whether a flag is on. Incoming flags are
 * turned into a name-to-bool dictionary and filtered to names in the FeatureFlags enum before
 * storing. Subscribers are told once the stored flags are ready. Lookups read the stored
 * dictionary each time, so clearing or re-initializing takes effect at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class FeatureFlagService : IFeatureFlagService {
    private readonly IPreferencesService _preferencesService;

    private readonly IDeviceInfoService _deviceInfoService;

    public event EventHandler OnInitializationCompleted;

    public FeatureFlagService(IPreferencesService preferencesService, IDeviceInfoService deviceInfoService) {
        _preferencesService = preferencesService;
        _deviceInfoService = deviceInfoService;
    }

    /// <summary>
    /// The conversion runs before the private overload's try block. A null collection or a
    /// duplicate key therefore throws to the caller instead of being logged.
    /// </summary>
    public Task InitializeFeatureFlagsAsync(ICollection<FeatureFlagsResponseData> featureFlagsResponseData) {
        return InitializeFeatureFlagsAsync(ToFeatureFlagDictionary(featureFlagsResponseData));
    }

    private Task InitializeFeatureFlagsAsync(Dictionary<string, bool> featureFlags) {
        try {
            // Subscribers to OnInitializationCompleted are notified only after the filtered flags
            // are stored. An exception from filtering, storing or a subscriber is logged, and the
            // returned task still completes normally.
            IDictionary<string, bool> filteredFlags = FilterFlagsByEnumRecognizedFlags(featureFlags);
            _preferencesService.UserFeatureFlags = filteredFlags;
            this.OnInitializationCompleted?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }
        catch (Exception ex) {
            Crashes.TrackError(ex);
            return Task.CompletedTask;
        }
    }

    public void ClearFeatureFlagsData() {
        _preferencesService.UserFeatureFlags = new Dictionary<string, bool>();
    }

    /// <summary>
    /// Flags are keyed by the enum member name. A flag absent from the server response, or cleared,
    /// counts as disabled.
    /// </summary>
    public bool IsEnabled(FeatureFlags flag) {
        if (_preferencesService.UserFeatureFlags.ContainsKey(flag.ToString())) {
            return _preferencesService.UserFeatureFlags[flag.ToString()];
        }

        return false;
    }

    public bool GoogleOrAppleOvPasPilotEnabled() {
        // The platform is compared as a string with the Android name. Every other platform, not
        // only iOS, gets the Apple flag.
        if (_deviceInfoService.Platform == DevicePlatform.Android.ToString()) {
            return IsEnabled(FeatureFlags.RequestDigitalGoogleOVpasEnabled);
        }

        return IsEnabled(FeatureFlags.RequestDigitalAppleOVpasEnabled);
    }

    /// <summary>
    /// True when any one of three flags is on: the platform's digital OV-pas pilot, OV-pas binding
    /// or IBAN binding.
    /// </summary>
    public bool OpenCardsOverviewPage() {
        return GoogleOrAppleOvPasPilotEnabled() || IsEnabled(FeatureFlags.OVpasKoppelenEnabled) || IsEnabled(FeatureFlags.IbanKoppelenEnabled);
    }

    private static Dictionary<string, bool> ToFeatureFlagDictionary(ICollection<FeatureFlagsResponseData> featureFlags) {
        Dictionary<string, bool> featureFlagDictionary = new Dictionary<string, bool>();

        foreach (FeatureFlagsResponseData featureFlag in featureFlags) {
            featureFlagDictionary.Add(featureFlag.Key, featureFlag.Enabled);
        }

        return featureFlagDictionary;
    }

    /// <summary>
    /// Keeps only flags whose key exactly equals an enum member name, case-sensitively. Example:
    /// input {IbanKoppelenEnabled: true, SomethingElse: true} stores just IbanKoppelenEnabled.
    /// </summary>
    private static IDictionary<string, bool> FilterFlagsByEnumRecognizedFlags(IDictionary<string, bool> input) {
        Dictionary<string, bool> filteredFlags = new Dictionary<string, bool>();

        string[] flagNames = Enum.GetNames(typeof(FeatureFlags));
        foreach (string flagName in flagNames) {
            if (input.ContainsKey(flagName)) {
                filteredFlags.Add(flagName, input[flagName]);
            }
        }

        return filteredFlags;
    }
}
