/*
 * Checks that RegexHelper finds a phone number in a FormattedString whose text is spread over
 * several spans, and returns an unsuccessful Match when there is none.
 */
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Microsoft.Maui.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests;

public class RegexHelperTests
{
    [Fact]
    public void FindsThePhoneNumberInsideFormattedText()
    {
        var text = new FormattedString();
        text.Spans.Add(new Span { Text = "Call us on " });
        text.Spans.Add(new Span { Text = "0800-0123" });
        text.Spans.Add(new Span { Text = " on working days." });

        var match = RegexHelper.FindPhoneNumberInFormattedString(text);

        Assert.True(match.Success);
        // The value is only the number, without the text of the spans around it.
        Assert.Equal("0800-0123", match.Value);
    }

    [Fact]
    public void TextWithoutANumberGivesAnUnsuccessfulMatch()
    {
        var text = new FormattedString();
        text.Spans.Add(new Span { Text = "No number here." });

        Assert.False(RegexHelper.FindPhoneNumberInFormattedString(text).Success);
    }
}
