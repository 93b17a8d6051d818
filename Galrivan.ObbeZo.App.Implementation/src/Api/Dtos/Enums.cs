/*
 * Enums that the API exchanges by name. Each member carries an EnumMember string, and the client's
 * StringEnumConverter writes and reads that string in place of the number. The string is what must
 * match the server, and the member name is not. The explicit numbers keep each member's integer
 * value fixed even if members are reordered.
 */
using System.Runtime.Serialization;

namespace Galrivan.ObbeZo.App.Implementation.Api;

public enum TransactionPaymentMethod
{
    [EnumMember(Value = "Ideal")]
    Ideal = 0,
    [EnumMember(Value = "CreditCard")]
    CreditCard = 1,
}

public enum BuyOvPasType
{
    [EnumMember(Value = "Physical")]
    Physical = 0,
    [EnumMember(Value = "Digital")]
    Digital = 1,
    [EnumMember(Value = "AndroidAppPlaystore")]
    AndroidAppPlaystore = 2,
    [EnumMember(Value = "IosAppAppStore")]
    IosAppAppStore = 3,
}

public enum EndTokenReason
{
    /// <summary>
    /// The member name REQUESTED_BY_CARDHOLDER repeats its wire string, while Damaged is sent as
    /// "DAMAGED". Renaming a member therefore leaves its wire value unchanged only as long as the
    /// EnumMember attribute stays.
    /// </summary>
    [EnumMember(Value = "REQUESTED_BY_CARDHOLDER")]
    REQUESTED_BY_CARDHOLDER = 0,
    [EnumMember(Value = "DAMAGED")]
    Damaged = 1,
}

public enum PersonalizedType
{
    [EnumMember(Value = "PlasticCard")]
    PlasticCard = 0,
    [EnumMember(Value = "Phone")]
    Phone = 1,
    [EnumMember(Value = "Watch")]
    Watch = 2,
    [EnumMember(Value = "Gereserveerd")]
    Gereserveerd = 3,
}

/// <summary>
/// Preferences use Checkin/Checkout, push messages CheckIn/CheckOut/BadDebtBlocked.
/// </summary>
public enum NotificationType
{
    [EnumMember(Value = "Checkin")]
    Checkin = 0,
    [EnumMember(Value = "Checkout")]
    Checkout = 1,
    [EnumMember(Value = "BadDebt")]
    BadDebt = 2,
    [EnumMember(Value = "LowBalance")]
    LowBalance = 3,
    /// <summary>
    /// These strings differ from those of Checkin and Checkout only by letter case, so a comparison
    /// that ignores case cannot tell the members apart.
    /// </summary>
    [EnumMember(Value = "CheckIn")]
    CheckIn = 4,
    [EnumMember(Value = "CheckOut")]
    CheckOut = 5,
    [EnumMember(Value = "BadDebtBlocked")]
    BadDebtBlocked = 6,
}

public enum DocumentUpdateType
{
    [EnumMember(Value = "TermsAndConditions")]
    TermsAndConditions = 0,
    [EnumMember(Value = "PrivacyStatement")]
    PrivacyStatement = 1,
    [EnumMember(Value = "TermsOfUse")]
    TermsOfUse = 2,
    [EnumMember(Value = "PrivacyPolicy")]
    PrivacyPolicy = 3,
}

public enum CorrectedFromType
{
    [EnumMember(Value = "Correctable")]
    Correctable = 0,
    [EnumMember(Value = "AlreadyCorrected")]
    AlreadyCorrected = 1,
}

public enum TransactionStatus
{
    [EnumMember(Value = "Pending")]
    Pending = 0,
    [EnumMember(Value = "Success")]
    Success = 1,
    [EnumMember(Value = "Canceled")]
    Canceled = 2,
}
