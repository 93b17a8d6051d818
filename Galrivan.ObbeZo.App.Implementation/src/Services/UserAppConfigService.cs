/*
 * Loads the signed-in user's app configuration from the server and keeps the parts the UI asks
 * for. A single initialization, guarded by a static semaphore, checks the app settings, sets up
 * feature flags, and then fills two lists: unseen document updates and "what's new" entries.
 * UserAppConfig returns a fresh snapshot of both. The "what's new" entries are narrowed to
 * features whose providers report them enabled. Removing an item drops it locally and reports the
 * key to the server in the background. Signing out clears all held data and the initialized flag,
 * so the next InitializeUserAppConfigAsync reloads everything.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Storage;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class UserAppConfigService : IUserAppConfigService
{
    private readonly IUserAppConfig _userAppConfig;
    private readonly IFeatureFlagService _featureFlagService;
    private readonly IDocumentUpdateService _documentUpdateService;
    private readonly IEnumerable<IWhatsNewFeatureProvider> _whatsNewFeatureProviders;
    private readonly IAppSettingsProcessingService _appSettingsProcessingService;
    /// <summary>
    /// Static, so every instance shares one lock; it also serializes RemoveWhatIsNewItem against
    /// initialization.
    /// </summary>
    private static readonly SemaphoreSlim _syncLock = new SemaphoreSlim(1, 1);
    private bool _isInitialized = false;

    private IList<WhatsNewFeatureConfiguration> WhatIsNewItems { get; set; } = new List<WhatsNewFeatureConfiguration>();
    private ConcurrentDictionary<string, DocumentUpdate> DocumentUpdates { get; set; } = new ConcurrentDictionary<string, DocumentUpdate>();

    public UserAppConfigService(
        IUserAppConfig userAppConfig,
        IFeatureFlagService featureFlagService,
        IDocumentUpdateService documentUpdateService,
        IEnumerable<IWhatsNewFeatureProvider> whatsNewFeatureProviders,
        IAuthenticationService authenticationService,
        IAppSettingsProcessingService appSettingsProcessingService)
    {
        _userAppConfig = userAppConfig;
        _featureFlagService = featureFlagService;
        _documentUpdateService = documentUpdateService;
        _whatsNewFeatureProviders = whatsNewFeatureProviders ?? new List<IWhatsNewFeatureProvider>();
        _appSettingsProcessingService = appSettingsProcessingService;
        // Subscribing here ties the cached data to the current session.
        authenticationService.UserSignedOut += AuthenticationService_UserSignedOut;
    }

    public async Task<bool> InitializeUserAppConfigAsync(bool force = false)
    {
        await _syncLock.WaitAsync();
        try
        {
            // A repeat call returns true at once unless force is set.
            if (_isInitialized && !force)
            {
                return true;
            }

            Api.AppConfigResponseData? userAppConfig = await _userAppConfig
                .RetrieveUserAppConfigAsync()
                .ConfigureAwait(false);
            // Rejected settings end the call with false before anything is cleared, so previously
            // loaded data stays; the return still passes through finally and releases the lock.
            if (!_appSettingsProcessingService.HandleAppSettings(userAppConfig?.AppSettings))
            {
                return false;
            }

            // A null configuration leaves _isInitialized false and the method still returns true,
            // so the next call retries.
            if (userAppConfig is not null)
            {
                // Both collections are emptied before refilling, so a forced reload replaces
                // rather than appends.
                WhatIsNewItems.Clear();
                DocumentUpdates.Clear();

                await InitializeFeatureFlags(userAppConfig)
                    .ConfigureAwait(false);

                // Document Updates
                _documentUpdateService.ProcessIncomingNotices(userAppConfig.DocumentUpdates?.ToList())
                    .ForEach(unseenDocument => DocumentUpdates.TryAdd(unseenDocument.Key, unseenDocument));

                userAppConfig.WhatIsNew
                    .Select(whatIsNewResponse => new WhatsNewFeatureConfiguration(whatIsNewResponse?.Key))
                    .Where(feature => feature != null)
                    .ToList()
                    .ForEach(feature => WhatIsNewItems.Add(feature!));

                _isInitialized = true;
            }
        }
        catch (Exception ex)
        {
            // Errors are only tracked; the method still returns true, and _isInitialized remains
            // false if the failure came before it was set.
            Crashes.TrackError(ex);
        }
        finally
        {
            _syncLock.Release();
        }

        return true;
    }

    private async Task InitializeFeatureFlags(Api.AppConfigResponseData? userappconfig)
    {
        await _featureFlagService.InitializeFeatureFlagsAsync(userappconfig?.Features)
            .ConfigureAwait(false);
    }

    public UserAppConfigUpdates UserAppConfig()
    {
        return UserAppConfigUpdates();
    }

    private UserAppConfigUpdates UserAppConfigUpdates()
    {
        // Builds new lists each call, so callers get a copy that later removals do not change.
        return new UserAppConfigUpdates(GetAvailableAndUnseenWhatsNewFeatures(), DocumentUpdates.Select(e => e.Value).ToList());
    }

    public void RemoveWhatIsNewItem(string key)
    {
        if (string.IsNullOrWhiteSpace(key))
        {
            return;
        }

        // The server call is not awaited; its failure is only tracked and the local removal
        // proceeds regardless.
        _userAppConfig
            .PutWhatIsNewKeyAsync(key)
            .FireAndForget(ex =>
            {
                Crashes.TrackError(ex);
            });

        // Waiting on the semaphore keeps this from running during an initialization.
        _syncLock.Wait();
        try
        {
            // remove because user allready seen it ....
            WhatsNewFeatureConfiguration? itemToRemove = WhatIsNewItems.FirstOrDefault(e => e.Key == key);
            if (itemToRemove is not null)
            {
                WhatIsNewItems.Remove(itemToRemove);

            }
        }
        finally
        {
            _syncLock.Release();
        }
    }

    public void RemoveDocumentUpdatesItem(string key)
    {
        // Unlike RemoveWhatIsNewItem, whitespace-only keys pass this check; no lock is taken
        // because the dictionary is concurrent.
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        _userAppConfig
            .PutDocumentUpdatesKeyAsync(key)
            .FireAndForget(ex =>
            {
                Crashes.TrackError(ex);
            });
        DocumentUpdates.TryRemove(key, out var removed);
    }

    private ReadOnlyCollection<WhatsNewFeatureConfiguration> GetAvailableAndUnseenWhatsNewFeatures()
    {
        // A feature is shown only if it is known (not Unknown) and some provider reports it
        // enabled right now.
        List<WhatsNewFeatureKey> enabledFeatures = _whatsNewFeatureProviders
            .Where(e => e.FeatureIsEnabled())
            .Select(e => e.FeatureKey)
            .ToList();

        return WhatIsNewItems
            .Where(e => e.FeatureKey != WhatsNewFeatureKey.Unknown)
            .Where(e => enabledFeatures.Contains(e.FeatureKey))
            .ToList()
            .AsReadOnly();
    }

    /// <summary>
    /// Clears state without taking the semaphore.
    /// </summary>
    private void AuthenticationService_UserSignedOut(object? sender, EventArgs e)
    {
        WhatIsNewItems.Clear();
        DocumentUpdates.Clear();
        _featureFlagService?.ClearFeatureFlagsData();
        _isInitialized = false;
    }
}
