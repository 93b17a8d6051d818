/*
 * Returns a copy of a culture with the euro symbol and a comma currency decimal separator. English
 * and Dutch cultures also get a fixed negative currency pattern.
 */
using System.Globalization;

namespace Galrivan.ObbeZo.App.Implementation.Model.Localization;

public static class ObbeZoCurrencyCulture
{
    //https://learn.microsoft.com/en-us/dotnet/api/system.numberformatinfo.currencynegativepattern
    public static readonly int DutchCurrencyNegativeSymbolFormat = 12;
    /// <summary>
    /// Pattern 1 puts the minus first, e.g. -€1,00; pattern 12 puts it after the symbol and a
    /// space, e.g. € -1,00.
    /// </summary>
    public static readonly int EnglishCurrencyNegativeSymbolFormat = 1;
    private const string EurCurrencySymbol = "€";
    private const string DecimalSeparator = ",";

    public static CultureInfo ToObbeZoCulture(this CultureInfo culture)
    {
        // Constructing from the name gives a writable instance, so the NumberFormat setters work
        // even when the input culture is read-only.
        CultureInfo obbeZoCulture = new CultureInfo(culture.Name);
        obbeZoCulture.NumberFormat.CurrencySymbol = EurCurrencySymbol;
        obbeZoCulture.NumberFormat.CurrencyDecimalSeparator = DecimalSeparator;
        // Cultures other than English and Dutch keep their own negative pattern.
        if (obbeZoCulture.TwoLetterISOLanguageName.StartsWith("en", StringComparison.InvariantCultureIgnoreCase))
        {
            obbeZoCulture.NumberFormat.CurrencyNegativePattern = EnglishCurrencyNegativeSymbolFormat;
        }

        if (obbeZoCulture.TwoLetterISOLanguageName.StartsWith("nl", StringComparison.InvariantCultureIgnoreCase))
        {
            obbeZoCulture.NumberFormat.CurrencyNegativePattern = DutchCurrencyNegativeSymbolFormat;
        }
        return obbeZoCulture;
    }
}
