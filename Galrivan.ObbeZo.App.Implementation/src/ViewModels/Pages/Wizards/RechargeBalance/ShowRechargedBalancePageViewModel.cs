/*
 * Shows the recharged balance in a header and ends the payment session by clearing
 * PreviousBalance, the value the failed-recharge page compares against.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.RechargeBalance;

public class ShowRechargedBalancePageViewModel : BasePageViewModel
{
    #region Fields

    private readonly IPreferencesService _preferencesService;

    #endregion Fields

    #region Bindable properties

    public decimal Balance { get; set; }

    public string HeaderText => string.Format(
        CultureInfo.CurrentCulture,
        AppResources.ShowRechargedBalancePage_HeaderText,
        Money.FromCents((long)Balance).Format(CentFormat.IncludeCentsOnNonZeroFractional)
    );

    #endregion Bindable properties


    public ShowRechargedBalancePageViewModel(IAnalyticsService analyticsService, IPreferencesService preferencesService)
        : base(analyticsService)
    {
        _preferencesService = preferencesService ?? throw new ArgumentNullException(nameof(preferencesService));
    }

    public void ClearPaymentSession()
    {
        // Clearing this leaves nothing stored for a later balance comparison to use.
        _preferencesService.PreviousBalance = null;
    }
}
