using System.Globalization;

namespace Galrivan.ObbeZo.App.Implementation.Model.Currency;

internal static class MoneyFormatter
{
    public static FormattedMoney Format(decimal amountInEuro, MoneyFormatOptions options)
    {
        if (options is null)
        {
            throw new ArgumentNullException(nameof(options));
        }

        // Cents show always with IncludeCents, or only when a fraction exists with
        // IncludeCentsOnNonZeroFractional; 3.00 then shows as "€3".
        bool showCents = CheckShowDecimalsOptions(amountInEuro, options);
        bool highlightPositive = ShouldHighLightPositiveMoney(amountInEuro, options);

        string formattedMoney = showCents
            ? FormatWithCents(amountInEuro, options.Culture)
            : FormatWithoutCents(amountInEuro, options.Culture);

        // Keeps only digits, commas, dots and the minus sign, so a negative amount keeps its sign.
        if (!options.ShowEuroSign)
        {
            formattedMoney = new string(formattedMoney.Where(c => char.IsDigit(c) || c == ',' || c == '.' || c == '-' || options.Culture.NumberFormat.NegativeSign.Contains(c)).ToArray());
        }

        // Plus is added after stripping the euro sign so that its position matches the stripped
        // text.
        string resultFormatted = highlightPositive
            ? HighlightPositiveAmountWithPlusSign(formattedMoney, options.Culture)
            : formattedMoney;

        // The label is built from the final text, including any plus.
        return new FormattedMoney(resultFormatted, ToAccessibleCurrency(resultFormatted));
    }

    private static bool ShouldHighLightPositiveMoney(decimal amountInEuro, MoneyFormatOptions options)
    {
        return options.HighlightPositiveMoney && amountInEuro > 0;
    }

    private static bool CheckShowDecimalsOptions(decimal amountInEuro, MoneyFormatOptions options)
    {
        bool showWithCents = options.CentFormat == CentFormat.IncludeCents;
        bool showOnNonZeroCents = !HasZeroCents(amountInEuro) && (options.CentFormat == CentFormat.IncludeCentsOnNonZeroFractional);
        return showWithCents || showOnNonZeroCents;
    }

    private static string FormatWithCents(decimal amount, CultureInfo culture)
    {
        return string.Format(culture, "{0:C}", amount);
    }

    private static string FormatWithoutCents(decimal amount, CultureInfo culture)
    {
        return string.Format(culture, "{0:C0}", amount);
    }

    private static bool HasZeroCents(decimal input)
    {
        // True for whole amounts, such as 2.00 or -5.
        return input - Math.Truncate(input) == 0;
    }

    private static string HighlightPositiveAmountWithPlusSign(string formattedMoney, CultureInfo culture)
    {
        // Positive amounts for the nl-NL culture are not shown with a leading plus sign,
        // CurrencyNegativePattern 12 points to negative amounts that are not leading with the minus sign,
        // so we don't have to guess at what position to add the plus sign.
        // see https://learn.microsoft.com/en-us/dotnet/api/system.globalization.numberformatinfo.currencynegativepattern
        if (culture.NumberFormat.CurrencyNegativePattern == 1)
        {
            return "+" + formattedMoney;
        }
        // FirstOrDefault returns 0 when no digit exists, so the check below never fires and the
        // plus goes first.
        var insertIndex = Enumerable.Range(0, formattedMoney.Length).FirstOrDefault(i => Char.IsDigit(formattedMoney[i]));
        if (insertIndex < 0)
        {
            return formattedMoney;
        }

        return formattedMoney.Insert(insertIndex, "+");
    }

    /// <summary>
    /// For some unknown reason, some users with specific iPhone/iOS combinations read '−' (ascii 8211) as a long pause
    /// when parsing the money value. This happens instead of reading it as 'minus'.
    /// The <see cref="HighlightPositiveAmountWithPlusSign"/> will return ascii 8211 for negative balances.
    /// So, when the format return the balance, pass it through <see cref="ToAccessibleCurrency"/>.
    /// This method moves all the '+' and the '-' to the beginning instead of the end.
    /// This is an accessibility fix.
    /// </summary>
    /// Please update unit tests if you alter this function.
    private static string ToAccessibleCurrency(string formattedEuro)
    {
        // Plus is checked first; an amount only carries one of the two signs.
        if (formattedEuro.Contains('+', StringComparison.InvariantCulture))
        {
            return "+ " + formattedEuro.Replace("+", "", StringComparison.InvariantCulture);
        }

        if (formattedEuro.Contains('-', StringComparison.InvariantCulture))
        {
            return "- " + formattedEuro.Replace("-", "", StringComparison.InvariantCulture);
        }

        return formattedEuro;
    }
}
