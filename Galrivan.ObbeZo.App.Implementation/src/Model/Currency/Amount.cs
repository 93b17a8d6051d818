namespace Galrivan.ObbeZo.App.Implementation.Model.Currency;

/// <summary>
/// What a payment shows and what it charges; these differ when a price is added on top of the
/// amount shown, such as an OV-pas bought with an initial balance.
/// </summary>
public class Amount
{
    public Money DisplayAmount { get; }

    public Money AmountToPay { get; }

    public Amount(Money amount) : this(amount, amount)
    {
    }

    public Amount(Money displayAmount, Money amountToPay)
    {
        DisplayAmount = displayAmount;
        AmountToPay = amountToPay;
    }
}
