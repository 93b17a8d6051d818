/*
 * Computes the amounts on the digital OV-pas order summary: the chosen balance recharge plus a
 * fixed card price from OvPasOptions. Initialize must be called with the recharge amount before
 * TotalAmount or PayButtonText are read. Both are recomputed on every read, and
 * BalanceRechargeAmount raises no change notification.
 */
using System.Windows.Input;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class DigitalOvPasOverviewPageViewModel : BasePageViewModel
{
    public Money BalanceRechargeAmount { get; private set; }
    /// <summary>
    /// For example, a recharge of 1000 cents and a configured price of 750 cents gives a total of
    /// 1750 cents.
    /// </summary>
    public Money TotalAmount => BalanceRechargeAmount + Money.FromCents(_apiOptions.DigitalOvPasPriceInCents);
    /// <summary>
    /// Uses the same format options as the pay button, so the price and the total are displayed
    /// consistently.
    /// </summary>
    public string DigitalOvPasPriceText => Money.FromCents(_apiOptions.DigitalOvPasPriceInCents).Format(new MoneyFormatOptions(CentFormat.IncludeCents, false, true));
    public string PayButtonText
    {
        get => string.Format(System.Globalization.CultureInfo.CurrentCulture, AppResources.Wizard_BindToken_OvPasOverviewPage_Pay, TotalAmount.Format(new MoneyFormatOptions(CentFormat.IncludeCents, false, true)));
    }
    public DigitalOvPasOverviewPageViewModel(IAnalyticsService analyticsService,
        IFeatureFlagService featureFlagService,
        IOptions<OvPasOptions> ovPasOptions) : base(analyticsService)
    {
        _featureFlagService = featureFlagService;
        _apiOptions = ovPasOptions.Value;
    }

    private readonly IFeatureFlagService _featureFlagService;
    private readonly OvPasOptions _apiOptions;
    public ICommand ActionEditRechargeBalance { get; set; }
    public ICommand ActionEditPersonalInformation { get; set; }
    public ICommand ActionOvPasPay { get; set; }
    public bool IsOrderOVpasWithBalanceEnabled => _featureFlagService.IsEnabled(FeatureFlags.OrderOVpasWithBalanceEnabled);

    /// <summary>
    /// Sets the amount without notifying, so it must run before the view reads the amounts.
    /// </summary>
    public void Initialize(Money balanceRechargeAmount)
    {
        BalanceRechargeAmount = balanceRechargeAmount;
    }
}
