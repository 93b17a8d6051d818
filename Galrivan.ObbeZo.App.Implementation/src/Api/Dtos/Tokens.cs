/*
 * Plain data shapes for the card and passenger account calls, which ObbeZoApiClientBase.SendAsync
 * writes and reads as JSON, with enums as their EnumMember strings. Card summaries come in two
 * layers: TokenSummary carries the personalization with its order, and TokenSummaryWithXtat adds
 * the Xtat, money and card fields. The Tokens wrapper sends TokenPersonalization and
 * WithdrawBalanceRequest to the client. It gets back TokenDetails, a TokenPersonalization, or a
 * collection of TokenPersonalizationWithOrder.
 */
namespace Galrivan.ObbeZo.App.Implementation.Api;

public class TokenPersonalization
{
    public string Name { get; set; }

    public PersonalizedColor? Color { get; set; }

    public PersonalizedType? Medium { get; set; }
}

public class TokenPersonalizationWithOrder : TokenPersonalization
{
    /// <summary>
    /// Tokens.SaveTokenOrderAsync gets a collection of these back after it sends a list of Xbot
    /// values.
    /// </summary>
    public int? Order { get; set; }
}

public class TokenPersonalAccountData
{
    public bool IsTagged { get; set; }

    public bool IsAvailable { get; set; }
}

public class TokenSummary
{
    public Guid Xbot { get; set; }

    public MediumType MediumType { get; set; }

    public MediumStatus Status { get; set; }

    public TokenPersonalizationWithOrder Personalization { get; set; }
}

/// <summary>
/// A card of the account. Amounts are in cents.
/// </summary>
public class TokenSummaryWithXtat : TokenSummary
{
    public Guid Xtat { get; set; }

    /// <summary>
    /// BalanceToPresentableCurrency formats null as 0 cents, so a missing balance shows the same
    /// text as a zero balance.
    /// </summary>
    public int? Balance { get; set; }

    public int? Debt { get; set; }

    /// <summary>
    /// TraveledTodayToPresentableCurrency also formats null as 0 cents.
    /// </summary>
    public int? TraveledToday { get; set; }

    public string CardNumber { get; set; }

    public string CardSequenceNumber { get; set; }

    public DateTimeOffset? ExpirationDate { get; set; }

    public DateTimeOffset? DebtPaymentTerm { get; set; }

    public DateTimeOffset? ProvisionalFinalTravelDate { get; set; }

    public bool? IsProvisional { get; set; }

    public bool? TokenOnDenyListForBadDebt { get; set; }

    public TokenPersonalAccountData PersonalAccountData { get; set; }
}

public class TokenDetails
{
    public int? Debt { get; set; }

    /// <summary>
    /// When the client reads this JSON, its AnonymousTripConverter creates each element as an
    /// AnonymousTrip.
    /// </summary>
    public ICollection<Trip> DebtTrips { get; set; }
}

public class PassengerAccountsResponseData
{
    public Guid Xbot { get; set; }

    public MediumType MediumType { get; set; }

    public TokenPersonalization DefaultTokenPersonalization { get; set; }
}

public class GetPassengerAccountResponseData
{
    public string Email { get; set; }
}

public class DeletePassengerAccountRequestData
{
    public string Email { get; set; }
}

public class EndTokenRequest
{
    /// <summary>
    /// This request is keyed by Xtat, while the Tokens wrapper passes Xbot values to its other
    /// calls.
    /// </summary>
    public Guid Xtat { get; set; }

    public EndTokenReason EndTokenReason { get; set; }
}

/// <summary>
/// Amount in cents, paid out to the IBAN in the account holder's name.
/// </summary>
public class WithdrawBalanceRequest
{
    /// <summary>
    /// Tokens.WithdrawBalanceAsync copies its amount, iban and name arguments into this request
    /// unchanged.
    /// </summary>
    public int Amount { get; set; }

    public string Iban { get; set; }

    public string Name { get; set; }
}

public class LocalizedString
{
    public string Language { get; set; }

    public string Text { get; set; }
}

public class Product
{
    public ICollection<LocalizedString> Name { get; set; }
}

public class AddressDetails
{
    public string Street { get; set; }

    public string City { get; set; }
}

public class GoogleOvPasRequest
{
    public Guid OrderId { get; set; }

    public bool IsTestToken { get; set; }
}

public class GoogleOvPasResponse
{
    public string Opc { get; set; }
}

public class AppleOvPasRequest
{
}

public class AppleOvPasResponse
{
}

public class TravelerAddress
{
    public string Street { get; set; }

    public int HouseNumber { get; set; }

    public string HouseNumberSuffix { get; set; }

    public string PostalCode { get; set; }

    public string City { get; set; }
}

public class TravelerName
{
    public ICollection<string> Initials { get; set; }

    public string Prefix { get; set; }

    public string Lastname { get; set; }
}

public class PhysicalOvPasRequest
{
    public Guid OrderId { get; set; }

    public TravelerAddress DeliveryAddress { get; set; }

    public TravelerName Name { get; set; }

    public string NameOnCard { get; set; }

    public string NameOnSecondLine { get; set; }
}

public class PhysicalOvPasResponse
{
}

public class AccountsTokens
{
}
