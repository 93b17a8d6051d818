/*
 * Supplies the text for the balance help page. The recharge info inserts the configured maximum
 * top-up and maximum balance, both given in cents, into a resource string. The last paragraph is
 * shown only in Recharge mode.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public partial class MoreAboutBalanceHelpPageViewModel : ObservableObject
{
    private readonly OvPasOptions _ovPasOptions;

    /// <summary>
    /// The toolkit generates the Mode property from this field. The attribute also raises
    /// ShowLastParagraph whenever Mode changes.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowLastParagraph))]
    private ChangeBalanceMode _mode;

    public bool ShowLastParagraph => Mode == ChangeBalanceMode.Recharge;

    public string RechargeBalanceInfoText
    {
        get
        {
            // Both limits are recomputed from the options on every read. They fill arguments 0 and
            // 1 of the resource format, using the current culture.
            var maxTopUpAmount = Money.FromCents(_ovPasOptions.MaxTopUpBalanceAmountInCents).Format(CentFormat.IncludeCentsOnNonZeroFractional);
            var maxBalanceAmount = Money.FromCents(_ovPasOptions.MaxBalanceAmountInCents).Format(CentFormat.IncludeCentsOnNonZeroFractional);
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                AppResources.MoreAboutBalanceHelpPage_RechargeBalanceInfo, maxTopUpAmount, maxBalanceAmount);
        }
    }

    public MoreAboutBalanceHelpPageViewModel(IOptions<OvPasOptions> ovPasOptions)
    {
        var options = ovPasOptions?.Value;
        // A null options wrapper and a null Value both end in the same ArgumentNullException.
        _ovPasOptions = options ?? throw new ArgumentNullException(nameof(ovPasOptions));
    }
}
