/*
 * Typed app settings kept in MAUI Preferences, each under the name of its own property. Simple
 * values are stored natively. Richer values are written as JSON or strings, and read back through
 * InternalGet, which picks a type converter or JSON deserialization depending on the target type.
 * Debt settlements are a JSON dictionary of id to timestamp. AddDebtSettlement and
 * ClearExpiredDebtSettlements work on it by reading it whole, changing it and writing it back.
 * Expiry uses the injected clock and the configured settlement term.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Options;
using Microsoft.Maui.Storage;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Implementation.Services
{
    [ExcludeFromCodeCoverage]
    public class PreferencesService : IPreferencesService
    {
        private readonly ITimeService _timeService;
        private readonly IOptions<DebtOptions> _debtOptions;

        public PreferencesService(ITimeService timeService, IOptions<DebtOptions> debtOptions)
        {
            _timeService = timeService;
            _debtOptions = debtOptions;
        }

        public virtual bool ShowDetailsInTripExportSelected
        {
            // Reads as true until a value has been written.
            get => Preferences.Get(nameof(ShowDetailsInTripExportSelected), true);
            set => Preferences.Set(nameof(ShowDetailsInTripExportSelected), value);
        }

        public virtual bool OnboardingCompleted
        {
            get => Preferences.Get(nameof(OnboardingCompleted), false);
            set => Preferences.Set(nameof(OnboardingCompleted), value);
        }

        public AppThemeOptions UserAppTheme
        {
            // The enum is written as its name; on read it is not a class, so InternalGet turns the
            // string back into the enum through its type converter.
            get => InternalGet(nameof(UserAppTheme), AppThemeOptions.Default)!;
            set => Preferences.Set(nameof(UserAppTheme), value.ToString());
        }

        public virtual AppSettingsResponseData? AppSettingsResponseData
        {
            get => InternalGet<AppSettingsResponseData?>(nameof(AppSettingsResponseData), default);
            set => Preferences.Set(nameof(AppSettingsResponseData), System.Text.Json.JsonSerializer.Serialize(value));
        }

        public virtual Money? PreviousBalance
        {
            // Zero doubles as "no value": a stored balance of 0 cents reads back as null, the same
            // as a removed key.
            get
            {
                int defaultValue = 0;
                int valueInCents = Preferences.Get(nameof(PreviousBalance), defaultValue);
                return valueInCents == defaultValue ? null : Money.FromCents(valueInCents);
            }
            set
            {
                if (value is null)
                {
                    Preferences.Remove(nameof(PreviousBalance));
                }
                else
                {
                    // Stored as whole cents in an int, e.g. 12.34 is kept as 1234.
                    Preferences.Set(nameof(PreviousBalance), value.Value.AmountInCents);
                }
            }
        }

        public virtual OvPasDetails? OvPasDetails
        {
            get => InternalGet(nameof(OvPasDetails), default(OvPasDetails));
            // Serializing null writes the JSON text "null", which the getter deserializes back to
            // null.
            set => Preferences.Set(nameof(OvPasDetails), System.Text.Json.JsonSerializer.Serialize(value));
        }

        public virtual IDictionary<string, bool> UserFeatureFlags
        {
            get => InternalGet(nameof(UserFeatureFlags), new Dictionary<string, bool>())!;
            set => Preferences.Set(nameof(UserFeatureFlags), System.Text.Json.JsonSerializer.Serialize(value));
        }

        public virtual string MinimumAppVersion
        {
            get => InternalGet(nameof(MinimumAppVersion), "0.0.0")!;
            set => Preferences.Set(nameof(MinimumAppVersion), value);
        }

        public virtual IDictionary<Guid, DateTimeOffset> DebtSettlements
        {
            get => InternalGet(nameof(DebtSettlements), new Dictionary<Guid, DateTimeOffset>())!;
            set => Preferences.Set(nameof(DebtSettlements), System.Text.Json.JsonSerializer.Serialize(value));
        }

        /// <summary>
        /// Read-modify-write of the whole dictionary: an existing entry for the same id is
        /// overwritten, and two calls racing can lose one update.
        /// </summary>
        public void AddDebtSettlement(Guid xbot, DateTimeOffset timestamp)
        {
            IDictionary<Guid, DateTimeOffset> debtSettlements = DebtSettlements;
            debtSettlements[xbot] = timestamp;
            DebtSettlements = debtSettlements;
        }

        public void ClearExpiredDebtSettlements()
        {
            // Keeps an entry only while timestamp plus the term is still in the future; with a
            // 7-day term, a settlement 3 days old stays and one 8 days old is dropped.
            Dictionary<Guid, DateTimeOffset> validDebtSettlements = DebtSettlements.Where(ds => ds.Value.Add(_debtOptions.Value.RecentDebtSettlementTerm) > _timeService.Now).ToDictionary();
            DebtSettlements = validDebtSettlements;
        }

        public virtual string NotificationsToken
        {
            get => Preferences.Get(nameof(NotificationsToken), string.Empty);
            set => Preferences.Set(nameof(NotificationsToken), value);
        }

        public void Remove(Func<IPreferencesService, string> keySelector)
        {
            // Whatever string the selector returns is used as the preference key as-is.
            Preferences.Remove(keySelector(this));
        }

        /// <summary>
        /// Values are always read as strings, so only keys written as strings (plain or JSON) are
        /// handled here; a missing key yields the given default.
        /// </summary>
        private static T? InternalGet<T>(string key, T? defaultValue = default)
        {
            string? preferenceValue = Preferences.Get(key, default(string));
            if (preferenceValue == null)
            {
                return defaultValue;
            }
            // Value types, including enums and nullable value types, and strings take the
            // type-converter path; every other reference type is JSON-deserialized.
            if (!typeof(T).IsClass || typeof(T) == typeof(string))
            {
                return Convert(preferenceValue, defaultValue);
            }
            return System.Text.Json.JsonSerializer.Deserialize<T>(preferenceValue);
        }

        private static T? Convert<T>(object source, T? defaultValue)
        {
            var typeConverter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
            // If no conversion from the stored string exists, the default is returned instead of
            // throwing.
            if (!typeConverter.CanConvertFrom(source.GetType()))
            {
                return defaultValue;
            }
            return (T?)typeConverter.ConvertFrom(source);
        }
    }
}
