/*
 * Checks the money type: converting between euros and cents, its arithmetic and comparison
 * operators, and formatting with the options that Options builds, which default to Dutch culture,
 * a euro sign and no plus sign.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class MoneyTests
{
    private static MoneyFormatOptions Options(CentFormat centFormat, bool highlightPositive = false, bool showEuroSign = true, string culture = "nl-NL") =>
        new(centFormat, highlightPositive, new CultureInfo(culture), showEuroSign);

    [Fact]
    public void CentsAndEurosAreTheSameAmount()
    {
        // 12.345 euros become 1235 cents, so the half cent rounds up here rather than to the even
        // 1234.
        var money = Money.FromEuro(12.345m);

        Assert.Equal(1235, money.AmountInCents);
        Assert.Equal(12.35m, money.AmountInEuros);
        Assert.True(money.HasCents);
        Assert.False(Money.TwentyEuro.HasCents);
    }

    [Fact]
    public void ArithmeticAndComparisonWorkOnCents()
    {
        // 1000 + 250 - 50 gives 1200 cents, which lies strictly between ten and twenty euros.
        var total = Money.TenEuro + Money.FromCents(250) - Money.FromCents(50);

        Assert.Equal(Money.FromCents(1200), total);
        Assert.True(total > Money.TenEuro && total < Money.TwentyEuro);
        Assert.True(Money.Zero <= Money.FromCents(0) && Money.FiftyEuro >= Money.TwentyEuro);
        Assert.True(Money.Zero - Money.TenEuro < Money.Zero);
    }

    [Fact]
    public void FormatsWithOrWithoutCents()
    {
        Assert.Equal("€ 1,50", (string)Money.FromCents(150).Format(Options(CentFormat.IncludeCents)));
        // This cent format drops ",00" for whole amounts but keeps the cents in 5,25.
        Assert.Equal("€ 5", (string)Money.FromCents(500).Format(Options(CentFormat.IncludeCentsOnNonZeroFractional)));
        Assert.Equal("€ 5,25", (string)Money.FromCents(525).Format(Options(CentFormat.IncludeCentsOnNonZeroFractional)));
        Assert.Equal("5,00", (string)Money.FromCents(500).Format(Options(CentFormat.IncludeCents, showEuroSign: false)));
        Assert.Equal("-5,00", (string)Money.FromCents(-500).Format(Options(CentFormat.IncludeCents, showEuroSign: false)));
    }

    [Fact]
    public void HighlightedPositiveAmountGetsAPlusAndTheLabelLeadsWithTheSign()
    {
        // Format returns separate visual and accessibility texts; the plus comes after the euro
        // sign in one and before it in the other.
        var formatted = Money.FromCents(150).Format(Options(CentFormat.IncludeCents, highlightPositive: true));

        Assert.Equal("€ +1,50", formatted.FormattedEuro);
        Assert.Equal("+ € 1,50", formatted.AccessibilityLabel);
    }
}
