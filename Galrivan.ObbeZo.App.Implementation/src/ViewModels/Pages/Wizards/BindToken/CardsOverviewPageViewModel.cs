/*
 * Exposes the feature flags that decide which add-card options the overview page shows, plus
 * caller-assigned navigation commands. Each flag property queries the feature service on every
 * read, so nothing is cached.
 */
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class CardsOverviewPageViewModel : BasePageViewModel
{
    private readonly IFeatureFlagService _featureService;
    public CardsOverviewPageViewModel(IAnalyticsService analyticsService, IFeatureFlagService featureService)
        : base(analyticsService)
    {
        _featureService = featureService;
    }
    /// <summary>
    /// True when either the Google/Apple pilot or the physical OV-pas request is enabled.
    /// </summary>
    public bool OvPasPilotEnabled => GoogleOrAppleOvPasPilotEnabled  || RequestPhysicalOvPasEnabled;

    public bool OvPasKoppelenEnabled => _featureService.IsEnabled(FeatureFlags.OVpasKoppelenEnabled);

    public bool PanKoppelenEnabled => _featureService.IsEnabled(FeatureFlags.IbanKoppelenEnabled);
	public bool GoogleOrAppleOvPasPilotEnabled => _featureService.GoogleOrAppleOvPasPilotEnabled();

	public bool RequestPhysicalOvPasEnabled => _featureService.IsEnabled(FeatureFlags.RequestPhysicalOVpasEnabled);

    public bool IsOrderOVpasWithBalanceEnabled => _featureService.IsEnabled(FeatureFlags.OrderOVpasWithBalanceEnabled);
    
    public bool IsDevTestOvPasEnabled => _featureService.IsEnabled(FeatureFlags.TestRequestDigitalOVpasEnabled);
    public Command OpenPaymentCardAddPage { get; set; }
    public Command OpenOvPasAddPage { get; set; }
    public Command OpenOvPasStartPage { get; set; }
    public Command OpenTestDigitalOvPas { get; set; }
}
