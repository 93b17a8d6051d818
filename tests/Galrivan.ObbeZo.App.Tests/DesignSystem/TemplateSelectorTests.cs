/*
 * Checks the converters that pick a template from a view state. Each test fills every template
 * property with its own new instance, so Assert.Same shows which property a converter returned.
 * Single-value selectors take an enum or a state string. The payment card selector takes an object
 * array of layout state, custom state name and animation flag, and every call passes the invariant
 * culture.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCardMessages;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCards;
using Microsoft.Maui.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.DesignSystem;

public class TemplateSelectorTests
{
    private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

    [Fact]
    public void FooterButtonLayoutPicksItsTemplateAndSharesTheDefaultOne()
    {
        var selector = new ButtonLayoutSelector { Empty = new(), DefaultLayout = new(), HorizontalLayout = new(), Custom = new(), VerticalWithTwoSecondaryStyledButtons = new() };
        object Pick(FooterButtonLayout layout) => selector.Convert(layout, typeof(ControlTemplate), null, Culture);

        Assert.Same(selector.DefaultLayout, Pick(FooterButtonLayout.PrimaryButtonOnly));
        // Vertical and VerticalWithTwoSecondaryStyledButtons both map to the same template, and a
        // null layout throws NotSupportedException.
        Assert.Same(selector.VerticalWithTwoSecondaryStyledButtons, Pick(FooterButtonLayout.Vertical));
        Assert.Same(selector.HorizontalLayout, Pick(FooterButtonLayout.Horizontal));
        Assert.Same(selector.VerticalWithTwoSecondaryStyledButtons, Pick(FooterButtonLayout.VerticalWithTwoSecondaryStyledButtons));
        Assert.Throws<NotSupportedException>(() => selector.Convert(null, typeof(ControlTemplate), null, Culture));
    }

    [Fact]
    public void FooterErrorLayoutAndMessagePickTheirTemplates()
    {
        var errors = new ErrorMessageSelector { ErrorMessageNoCard = new(), ErrorMessageCard = new(), Custom = new() };
        var messages = new MessageSelector { SafeDataProcessingMessage = new(), WaitMessage = new(), LoginMessage = new(), PageIndicator = new(), Custom = new() };

        Assert.Same(errors.ErrorMessageCard, errors.Convert(FooterErrorLayout.CardView, null, null, Culture));
        Assert.Same(errors.ErrorMessageNoCard, errors.Convert(FooterErrorLayout.NoCardView, null, null, Culture));
        Assert.Same(messages.LoginMessage, messages.Convert(FooterMessage.LoginMessage, null, null, Culture));
        // FooterMessage.None yields null rather than any of the five templates.
        Assert.Null(messages.Convert(FooterMessage.None, null, null, Culture));
    }

    [Fact]
    public void PaymentCardStatePicksItsTemplate()
    {
        var selector = new PaymentCardTemplateSelector { Default = new(), DefaultWithAnimation = new(), Loading = new(), Unbinding = new(), Empty = new(), Error = new() };
        // The array order matters: layout state first, then the custom state name, then the
        // animation flag.
        object Pick(LayoutState state, string custom, bool animated) => selector.Convert(new object[] { state, custom, animated }, null, null, Culture);

        // Loading and Error win over both the custom state and the animation flag. The custom
        // state Unbinding picks its template only in the success state, and there the animation
        // flag only chooses between the two default templates.
        Assert.Same(selector.Loading, Pick(LayoutState.Loading, "Unbinding", false));
        Assert.Same(selector.Error, Pick(LayoutState.Error, null, true));
        Assert.Same(selector.Unbinding, Pick(LayoutState.Success, "Unbinding", true));
        Assert.Same(selector.DefaultWithAnimation, Pick(LayoutState.Success, null, true));
        Assert.Same(selector.Default, Pick(LayoutState.Success, null, false));
    }

    [Fact]
    public void PaymentCardMessageStatePicksItsTemplate()
    {
        var selector = new PaymentCardMessageTemplateSelector { BlockedStateTemplate = new(), BalanceTooLowStateTemplate = new(), RetiredStateTemplate = new(), EmptyTemplate = new() };

        // Template names match the state strings, and a null state falls back to the empty
        // template.
        Assert.Same(selector.BlockedStateTemplate, selector.Convert("Blocked", null, null, Culture));
        Assert.Same(selector.BalanceTooLowStateTemplate, selector.Convert("BalanceTooLow", null, null, Culture));
        Assert.Same(selector.EmptyTemplate, selector.Convert(null, null, null, Culture));
    }
}
