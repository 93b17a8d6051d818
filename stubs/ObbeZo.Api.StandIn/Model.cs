// Stands in for the transit back office: the records it keeps, loaded from seed.json. Enum values are
// kept as the API's strings; member names follow the app's DTOs so a record can be answered as it is.
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace ObbeZo.Api.StandIn;

public class Seed
{
    public List<Account> Accounts { get; set; } = [];
    /// <summary>Cards the back office knows but no account holds yet (bindable by number, SRFID or PAN).</summary>
    public List<Token> Cards { get; set; } = [];
    public List<Stop> Stops { get; set; } = [];
    public Rules Rules { get; set; }
    public AppSettings AppSettings { get; set; }
    public JsonArray Features { get; set; }
    public List<ConfigItem> DocumentUpdates { get; set; } = [];
    public List<ConfigItem> WhatIsNew { get; set; } = [];
    public JsonArray Notices { get; set; }
    public Dictionary<string, JsonArray> Products { get; set; } = [];
    public List<JsonObject> Addresses { get; set; } = [];
}

public class Rules
{
    public int PageSize { get; set; }
    public int MaxCorrectionAttempts { get; set; }
    public int CorrectionTermDays { get; set; }
    public int LateTapHours { get; set; }
    public int PersonalDataChangeLimit { get; set; }
    public int BoardingFare { get; set; }
    public int FarePerKm { get; set; }
    public int MissingCheckOutFare { get; set; }
    public List<string> CorrectableTransports { get; set; } = [];
    public List<string> RefusedBankIdentifiers { get; set; } = [];
}

/// <summary>The settings the rules read; every other setting passes through as seeded.</summary>
public class AppSettings
{
    public string MinimumSupportedAppVersion { get; set; }
    public int MaxLinkedCardsCount { get; set; }
    public TimeSpan BindPaymentCardBySrfidTerm { get; set; }
    public TimeSpan ProvisionalTokenTerm { get; set; }
    public int OVpasMinTopUpBalanceAmountInCents { get; set; }
    public int OVpasMaxBalanceAmountInCents { get; set; }
    public int DigitalOvPasPriceInCents { get; set; }
    public int PhysicalOvPasPriceInCents { get; set; }
    [JsonExtensionData]
    public Dictionary<string, JsonElement> Other { get; set; }
}

public class ConfigItem
{
    public string Key { get; set; }
    [JsonExtensionData]
    public Dictionary<string, JsonElement> Other { get; set; }
}

public class Account
{
    public string Email { get; set; }
    public List<Token> Tokens { get; set; } = [];
    public List<NotificationPreference> Preferences { get; set; } = [];
    public List<string> SeenKeys { get; set; } = [];
    public List<string> Installations { get; set; } = [];
    public List<JsonNode> Orders { get; set; } = [];
}

public class NotificationPreference
{
    public string NotificationType { get; set; }
    public bool Enabled { get; set; }
    public List<Guid> Xbots { get; set; } = [];
}

public class Token
{
    public Guid Xtat { get; set; }
    public Guid Xbot { get; set; }
    public string MediumType { get; set; }
    public string Status { get; set; }
    public int? Balance { get; set; }
    public int Debt => Trips.Where(t => t.Unpaid).Sum(t => t.Fare ?? 0);
    /// <summary>The fares of the card's trips checked in today.</summary>
    public int TraveledToday => Trips.Where(t => t.CheckInTimestamp.Date == DateTime.Today).Sum(t => t.Fare ?? 0);
    public string CardNumber { get; set; }
    public string CardSequenceNumber { get; set; }
    public DateTimeOffset? ExpirationDate { get; set; }
    public DateTimeOffset? DebtPaymentTerm { get; set; }
    public DateTimeOffset? ProvisionalFinalTravelDate { get; set; }
    public bool IsProvisional { get; set; }
    public bool TokenOnDenyListForBadDebt { get; set; }
    public Personalization Personalization { get; set; }

    // Held by the back office only.
    public string Srfid { get; set; }
    public string Pan { get; set; }
    public int LastTapAmount { get; set; }
    public List<string> Products { get; set; } = [];
    public PersonalData PersonalData { get; set; }
    public List<TripRecord> Trips { get; set; } = [];
    public List<PaymentRecord> Payments { get; set; } = [];
}

public class Personalization
{
    public string Name { get; set; }
    public string Color { get; set; }
    public string Medium { get; set; }
    public int? Order { get; set; }
}

public class PersonalData
{
    public string Name { get; set; }
    public string Birthdate { get; set; }
    public string Photo { get; set; }
    public bool IsTagged { get; set; }
    public int NameChanges { get; set; }
    public int BirthdateChanges { get; set; }
    public int PhotoChanges { get; set; }
}

public class Stop
{
    public string PrivateCode { get; set; }
    public string Name { get; set; }
    public string Organisation { get; set; }
    public int Km { get; set; }
}

/// <summary>A trip as seeded (day offset and time of day) and as it stands after corrections.</summary>
public class TripRecord
{
    public long Id { get; set; }
    public int DaysAgo { get; set; }
    public string Time { get; set; }
    public int Minutes { get; set; }
    public string Transport { get; set; }
    public string CheckIn { get; set; }
    public string CheckOut { get; set; }
    public int? Fare { get; set; }
    public string Status { get; set; }
    public bool Unpaid { get; set; }
    public int Attempts { get; set; }
    public DateTimeOffset? LastAttempt { get; set; }
    public TripRecord CorrectedFrom { get; set; }
    public DateTimeOffset CheckInTimestamp { get; set; }

    public TripRecord Copy() => (TripRecord)MemberwiseClone();
}

public class PaymentRecord
{
    public string Id { get; set; }
    public int DaysAgo { get; set; }
    public string Type { get; set; }
    public int Amount { get; set; }
    public string PaymentMethod { get; set; }
    public List<long> TripIds { get; set; } = [];
    public DateTimeOffset TransactionTimestamp { get; set; }
}

/// <summary>A payment started in the app; pending until the rider pays or cancels on the provider page.</summary>
public class TransactionRecord
{
    public Guid OrderId { get; set; }
    public string Reason { get; set; }
    public string Status { get; set; }
    public Account Account { get; set; }
    public Token Token { get; set; }
    public int Amount { get; set; }
    public string PaymentMethod { get; set; }
    /// <summary>The card number the rider entered on the provider page (a credit-card payment).</summary>
    public string CardNumber { get; set; }
    public string BuyOvPasType { get; set; }
    public int InitialOvPasBalance { get; set; }
    public string Iban { get; set; }
    public DateTimeOffset TransactionDate { get; set; }
    public int ConfirmAfterReads { get; set; }
}
