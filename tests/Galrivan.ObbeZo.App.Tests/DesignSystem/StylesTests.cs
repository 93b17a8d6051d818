/*
 * Builds the design system's resource dictionary and looks up one entry of each kind by key: a
 * colour, a style whose target type is the message component, and a converter instance.
 */
using Galrivan.ObbeZo.DesignSystem.Forms.Converters;
using Galrivan.ObbeZo.DesignSystem.Forms.Styles;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.DesignSystem;

public class StylesTests
{
    [Fact]
    public void DesignSystemStylesLoadColoursStylesAndConverters()
    {
        var styles = new ObbeZoStyles();

        Assert.IsType<Color>(styles["ObbeZoPink500"]);
        Assert.Equal(typeof(Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages.Message), Assert.IsType<Style>(styles["ObbeZoMessageInlineErrorRedOrGreyBackground"]).TargetType);
        Assert.IsType<NullValueBoolConverter>(styles["NullValueBoolConverter"]);
    }
}
