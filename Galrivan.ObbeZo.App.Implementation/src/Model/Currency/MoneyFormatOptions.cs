/*
 * Holds the settings MoneyFormatter reads. Culture is never the caller's instance: it is a copy
 * from ToObbeZoCulture with the euro symbol and a comma decimal separator.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model.Localization;

namespace Galrivan.ObbeZo.App.Implementation.Model.Currency;

public class MoneyFormatOptions
{
    public CentFormat CentFormat { get; }

    public CultureInfo Culture { get; }

    public bool HighlightPositiveMoney { get; }

    public bool ShowEuroSign { get; }

    public MoneyFormatOptions(
        CentFormat centFormat,
        bool highlightPositiveMoney = false,
        bool showEuroSign = true)
        : this(centFormat, highlightPositiveMoney, CultureInfo.CurrentUICulture, showEuroSign)
    {
    }

    public MoneyFormatOptions(
        CentFormat centFormat,
        bool highlightPositiveMoney,
        CultureInfo culture,
        bool showEuroSign)
    {
        CentFormat = centFormat;
        HighlightPositiveMoney = highlightPositiveMoney;
        ShowEuroSign = showEuroSign;
        Culture = culture.ToObbeZoCulture();
    }
}
