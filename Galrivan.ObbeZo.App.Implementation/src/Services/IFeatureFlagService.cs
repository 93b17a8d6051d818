/*
 * Fills feature flags from server response data, answers IsEnabled for each flag, and can clear
 * the flags. OnInitializationCompleted signals when loading ends, and two helpers cover specific
 * features.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IFeatureFlagService
{
    bool IsEnabled(FeatureFlags flag);
    Task InitializeFeatureFlagsAsync(ICollection<FeatureFlagsResponseData> featureFlagsResponseData);
    void ClearFeatureFlagsData();
    event EventHandler OnInitializationCompleted;
    public bool OpenCardsOverviewPage();
    public bool GoogleOrAppleOvPasPilotEnabled();
}
