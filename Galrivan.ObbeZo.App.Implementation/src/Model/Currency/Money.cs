namespace Galrivan.ObbeZo.App.Implementation.Model.Currency;

/// <summary>
/// An amount of euros, held as whole cents so sums and comparisons stay exact.
/// </summary>
public readonly record struct Money
{
    private const decimal CentsPerEuro = 100m;

    public static readonly Money Zero = FromCents(0);
    public static readonly Money TenEuro = FromCents(1000);
    public static readonly Money TwentyEuro = FromCents(2000);
    public static readonly Money FiftyEuro = FromCents(5000);

    private Money(long amountInCents) => AmountInCents = amountInCents;

    public long AmountInCents { get; }

    public decimal AmountInEuros => AmountInCents / CentsPerEuro;

    /// <summary>
    /// True when the amount is not a whole number of euros, e.g. 12.50.
    /// </summary>
    public bool HasCents => AmountInCents % CentsPerEuro != 0;

    public static Money FromCents(long amountInCents) => new(amountInCents);

    /// <summary>
    /// Fractions of a cent are rounded to the nearest cent.
    /// </summary>
    public static Money FromEuro(decimal amountInEuros) => new((long)Math.Round(amountInEuros * CentsPerEuro, MidpointRounding.AwayFromZero));

    public FormattedMoney Format(CentFormat centFormat = CentFormat.IncludeCentsOnNonZeroFractional) => Format(new MoneyFormatOptions(centFormat));

    public FormattedMoney Format(MoneyFormatOptions options) => MoneyFormatter.Format(AmountInEuros, options);

    /// <summary>
    /// The euro text, as a binding's string format shows the amount.
    /// </summary>
    public override string ToString() => Format();

    public static Money operator +(Money left, Money right) => new(left.AmountInCents + right.AmountInCents);

    public static Money operator -(Money left, Money right) => new(left.AmountInCents - right.AmountInCents);

    public static bool operator <(Money left, Money right) => left.AmountInCents < right.AmountInCents;

    public static bool operator >(Money left, Money right) => left.AmountInCents > right.AmountInCents;

    public static bool operator <=(Money left, Money right) => left.AmountInCents <= right.AmountInCents;

    public static bool operator >=(Money left, Money right) => left.AmountInCents >= right.AmountInCents;
}
