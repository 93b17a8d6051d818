/*
 * Applies server-provided app settings to the in-memory bind-token and OV-pas option objects. A
 * fresh response is persisted through the preferences service before it is applied. A null
 * response falls back to the copy stored earlier. Anything that reads these IOptions values
 * afterwards sees the updated limits and prices.
 */
using System.Linq;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class AppSettingsProcessingService : IAppSettingsProcessingService {
    private readonly IOptions<BindTokenOptions> _bindTokenOptions;
    private readonly IOptions<OvPasOptions> _ovPasOptions;
    private readonly IPreferencesService _preferencesService;

    public AppSettingsProcessingService(IOptions<BindTokenOptions> bindTokenOptions, IOptions<OvPasOptions> ovPasOptions, IPreferencesService preferencesService) {
        _bindTokenOptions = bindTokenOptions;
        _ovPasOptions = ovPasOptions;
        _preferencesService = preferencesService;
    }

    /// <summary>
    /// Returns false only when no settings are given and none were stored before; in that case the
    /// options keep their current values. Otherwise it returns true after copying every field.
    /// </summary>
    public bool HandleAppSettings(AppSettingsResponseData appSettings) {
        if (appSettings == null) {
            appSettings = _preferencesService.AppSettingsResponseData;

            if (appSettings == null) {
                return false;
            }
        }
        else {
            // The response is stored before it is applied, so a later call with null, such as when
            // offline, can reuse it.
            _preferencesService.AppSettingsResponseData = appSettings;
        }

        // ToList gives the options their own copy of the identifiers. A missing list in the
        // response sets the option to null rather than an empty list.
        _bindTokenOptions.Value.IbanBindingAllowedBankIdentifiersList = appSettings.IbanBindingAllowedBankIdentifiersList?.ToList();
        _bindTokenOptions.Value.ProvisionalTokenTerm = appSettings.ProvisionalTokenTerm;
        _bindTokenOptions.Value.MaxLinkedCardsCount = appSettings.MaxLinkedCardsCount;
        _bindTokenOptions.Value.BindPaymentCardBySrfidTerm = appSettings.BindPaymentCardBySrfidTerm;
        _ovPasOptions.Value.DigitalOvPasPriceInCents = appSettings.DigitalOvPasPriceInCents;
        _ovPasOptions.Value.PhysicalOvPasPriceInCents = appSettings.PhysicalOvPasPriceInCents;
        _ovPasOptions.Value.MinimumBalanceWithdrawalAmountInCents = appSettings.MinimumBalanceWithdrawalAmountInCents;
        _ovPasOptions.Value.MaximumBalanceWithdrawalAmountInCents = appSettings.MaximumBalanceWithdrawalAmountInCents;
        // The source properties carry an OVpas prefix while the option names do not. The pairing
        // is by meaning, so new fields must be mapped here by hand.
        _ovPasOptions.Value.MaxTopUpBalanceAmountInCents = appSettings.OVpasMaxTopUpBalanceAmountInCents;
        _ovPasOptions.Value.MinTopUpBalanceAmountInCents = appSettings.OVpasMinTopUpBalanceAmountInCents;
        _ovPasOptions.Value.MaxBalanceAmountInCents = appSettings.OVpasMaxBalanceAmountInCents;

        return true;
    }
}
