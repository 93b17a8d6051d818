/*
 * User preferences exposed as settable properties: onboarding, theme, notification token, app
 * settings, previous balance, OV-pas details, feature flags, minimum app version, and debt
 * settlements per xbot.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.App.Implementation.Services
{
    public interface IPreferencesService
    {
        public bool ShowDetailsInTripExportSelected { get; set; }
        public bool OnboardingCompleted { get; set; }
        public string NotificationsToken { get; set; }
        public AppThemeOptions UserAppTheme { get; set; }
        public AppSettingsResponseData AppSettingsResponseData { get; set; }
        public Money? PreviousBalance { get; set; }
        public OvPasDetails OvPasDetails { get; set; }
        /// <summary>
        /// Remove takes a selector over this interface that yields a string, which names the entry
        /// to remove.
        /// </summary>
        public void Remove(Func<IPreferencesService, string> keySelector);
        public IDictionary<string, bool> UserFeatureFlags { get; set; }
        public string MinimumAppVersion { get; set; }
        /// <summary>
        /// DebtSettlements maps each xbot to a timestamp; AddDebtSettlement adds an entry and
        /// ClearExpiredDebtSettlements removes expired ones.
        /// </summary>
        public IDictionary<Guid, DateTimeOffset> DebtSettlements { get; set; }
        public void AddDebtSettlement(Guid xbot, DateTimeOffset timestamp);
        public void ClearExpiredDebtSettlements();
    }
}
