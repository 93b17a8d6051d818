/*
 * Drives a decimal entry control the way a user would, by setting its text and sending completion,
 * and checks the parsed value, the redrawn text and the events raised. It also checks the
 * converter that binds money to the control's decimal value. The constructor sets the UI culture
 * to Dutch before each test, so a comma is the expected decimal separator in the rendered text.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Converters;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.DesignSystem;

public class DecimalEntryTests
{
    public DecimalEntryTests() => CultureInfo.CurrentUICulture = new CultureInfo("nl-NL");

    [Fact]
    public void TypedAmountIsParsedWithEitherSeparatorAndCutToCentsWhenCompleted()
    {
        var entry = new DecimalEntry();
        var checks = new List<DecimalEntryValidationEventArgs>();
        entry.ValidationCheck += (_, e) => checks.Add(e);

        // The dot is typed even though the culture's separator is a comma; 12.349 must end as
        // 12.34, so the third decimal is cut off, not rounded up to 12.35.
        entry.Text = "12.349";
        entry.SendCompleted();

        Assert.Equal(12.34m, entry.Value);
        Assert.Equal("12,34", entry.Text);
        Assert.Contains(checks, c => c.Moment == ValidationMoments.FocusLost && c.Value == 12.34m);
    }

    [Fact]
    public void TextThatIsNoNumberFailsParsingAndRaisesNoLostFocusValidation()
    {
        var entry = new DecimalEntry { Value = 12m };
        var failed = false;
        var checks = 0;
        entry.ParsingFailed += (_, _) => failed = true;
        entry.ValidationCheck += (_, _) => checks++;

        // A letter makes parsing fail: ParsingFailed is raised, no FocusLost check follows, and
        // the earlier value of 12 stays.
        entry.Text = "12a";
        entry.SendCompleted();

        Assert.True(failed);
        Assert.Equal(0, checks);
        Assert.Equal(12m, entry.Value);

        var pasted = new DecimalEntry();
        // With two separators the text is not a number, so Value keeps its default of zero.
        pasted.Text = "1,2,3";
        Assert.Equal(0m, pasted.Value);
    }

    [Fact]
    public void MoneyBindsToTheEntryValueInEurosAndBack()
    {
        var converter = new MoneyToValueConverter();

        // 1250 cents become 12.5 euros, and 12.34 euros become 1234 cents.
        Assert.Equal(12.5m, converter.Convert(Money.FromCents(1250), typeof(decimal), null, CultureInfo.InvariantCulture));
        Assert.Equal(Money.FromCents(1234), converter.ConvertBack(12.34m, typeof(Money), null, CultureInfo.InvariantCulture));
    }
}
