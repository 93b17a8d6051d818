/*
 * Backs the step where the user picks a digital or physical OvPas. It formats both prices from
 * options once in the constructor, and it exposes a feature flag, a validation flag and a
 * selection command that is set from outside.
 */
using Galrivan.ObbeZo.App.Content;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;
using System.Globalization;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class OvPasWhatTypePageViewModel : BasePageViewModel
    {
        private readonly IFeatureFlagService _featureFlagService;
        /// <summary>
        /// Read from the feature flag service on every get, so the result is not cached.
        /// </summary>
        public bool IsOrderOVpasWithBalanceEnabled => _featureFlagService.IsEnabled(FeatureFlags.OrderOVpasWithBalanceEnabled);
        /// <summary>
        /// Assigned from outside; the class never sets it.
        /// </summary>
        public ICommand SelectPhysicalOrDigitalOvpasCommand { get; set; }
        public string DigitalOvPasPriceInEuro { get; set; }
        public string PhysicalOvPasPriceInEuro { get; set; }

        public OvPasWhatTypePageViewModel(IAnalyticsService analyticsService, IOptions<OvPasOptions> ovPasOptions, IFeatureFlagService featureFlagService)
            : base(analyticsService)
        {
            _featureFlagService = featureFlagService;
            // The price text is built only when the options, their value and this price are
            // present; otherwise the property stays null.
            if (!(ovPasOptions?.Value?.DigitalOvPasPriceInCents is null))
            {
                var digitalPrice = Money.FromCents(ovPasOptions.Value.DigitalOvPasPriceInCents)
                .Format(new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional, false, true)); 

                // Formatted with the current UI culture into the shared amount resource, the same
                // way for both prices.
                DigitalOvPasPriceInEuro = string.Format(CultureInfo.CurrentUICulture, AppResources.Wizard_BindToken_OvPasWhatTypePage_Amount, digitalPrice);
            }

            if (!(ovPasOptions?.Value?.PhysicalOvPasPriceInCents is null))
            {
                var physicalPrice = Money.FromCents(ovPasOptions.Value.PhysicalOvPasPriceInCents)
                .Format(new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional, false, true));

                PhysicalOvPasPriceInEuro = string.Format(CultureInfo.CurrentUICulture, AppResources.Wizard_BindToken_OvPasWhatTypePage_Amount, physicalPrice);
            }
        }

        bool _isValidationError;
        public bool IsValidationError
        {
            get => _isValidationError;
            set
            {
                // Raises a change only when the value actually differs.
                if (_isValidationError != value)
                {
                    _isValidationError = value;
                    OnPropertyChanged(nameof(IsValidationError));
                }
            }
        }
    }
}
