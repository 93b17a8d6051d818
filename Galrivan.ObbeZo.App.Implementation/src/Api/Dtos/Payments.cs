/*
 * Payment request and answer shapes. Transaction holds the payment method and locale. A balance
 * recharge adds an amount, and an OV pas purchase adds its starting balance and kind. IBAN
 * validation is a separate request that sends the IBAN with a Csn and locale and does not derive
 * from Transaction. TransactionDetails reports a transaction's status and amounts, and
 * PaymentSummary lists past payments per token (Xbot). ReceiptPersonalized bundles a token's
 * payments and trips with three totals.
 */
namespace Galrivan.ObbeZo.App.Implementation.Api;

public class Transaction
{
    public TransactionPaymentMethod PaymentMethod { get; set; }

    public string Locale { get; set; }
}

/// <summary>
/// Amount in cents.
/// </summary>
public class RechargeBalanceTransaction : Transaction
{
    public int Amount { get; set; }
}

public class BuyOvPasTransaction : Transaction
{
    public int InitialOvPasBalance { get; set; }

    /// <summary>
    /// Sent by its EnumMember string, for example "Digital" rather than 1.
    /// </summary>
    public BuyOvPasType BuyOvPasType { get; set; }
}

public class ValidateIbanTransaction
{
    public string Iban { get; set; }

    public int Csn { get; set; }

    public string Locale { get; set; }
}

/// <summary>
/// Amounts in cents; OrderId is a Guid as text.
/// </summary>
public class TransactionDetails
{
    public TransactionStatus Status { get; set; }

    public TransactionReason Reason { get; set; }

    public string OrderId { get; set; }

    public string InvoiceId { get; set; }

    public int Amount { get; set; }

    public DateTimeOffset? TransactionDate { get; set; }

    public TransactionPaymentMethod PaymentMethod { get; set; }

    public string PaymentMethodBrand { get; set; }

    public TokenSummary Token { get; set; }

    /// <summary>
    /// Nullable here though required on BuyOvPasTransaction, so a detail answer may leave both out.
    /// </summary>
    public int? InitialOvPasBalance { get; set; }

    public BuyOvPasType? BuyOvPasType { get; set; }
}

public class IdealIssuer
{
}

public class PaymentSummary
{
    public string Id { get; set; }

    public Guid Xbot { get; set; }

    public PaymentType PaymentType { get; set; }

    public string Description { get; set; }

    public int Amount { get; set; }

    public string ServiceReferenceId { get; set; }

    public DateTimeOffset? TransactionTimestamp { get; set; }
}

public class GenericPaginatedListOfPaymentSummary
{
    public ICollection<PaymentSummary> Items { get; set; }

    /// <summary>
    /// The same Offset and EndOfListReached pair as the trip list. The caller keeps requesting
    /// pages until EndOfListReached is true.
    /// </summary>
    public int Offset { get; set; }

    public bool EndOfListReached { get; set; }
}

public class ReceiptPersonalized
{
    public TokenSummary Token { get; set; }

    public ICollection<PaymentSummary> Payments { get; set; }

    public ICollection<CroTripDetails> Trips { get; set; }

    public int TotalPaid { get; set; }

    public int TotalTravelCosts { get; set; }

    /// <summary>
    /// GrandTotal is a separate field as received and is not computed here from TotalPaid and
    /// TotalTravelCosts.
    /// </summary>
    public int GrandTotal { get; set; }
}
