/*
 * Builds a payment card in code. The name, balance and travelled-today labels bind by path to the
 * BindingContext the card inherits. Three bindable switches on the control set the shadow, set the
 * border, and decide whether the amounts block may show. A private multi-value converter joins the
 * context's ShowBalance with the control's own CanShowBalance, so the amounts appear only when
 * both are true. Looks come from the TokenFrame dynamic resource and label style classes, which
 * are resolved from app resources at run time.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCards;

/// <summary>
/// The card itself, bound to a PaymentCardViewModel: its name, balance and today's travel costs.
/// </summary>
public class DefaultPaymentCard : Border
{
    /// <summary>
    /// True sets a fixed shadow with opacity 0.2 and radius 8, and false sets Shadow to null. The
    /// default is false, and propertyChanged does not run for the default, so a card has no shadow
    /// until this is set to true.
    /// </summary>
    public static readonly BindableProperty CanHaveShadowProperty = BindableProperty.Create(nameof(CanHaveShadow), typeof(bool), typeof(DefaultPaymentCard), propertyChanged: (b, _, n) => ((DefaultPaymentCard)b).Shadow = (bool)n ? new Shadow { Opacity = 0.2f, Radius = 8 } : null);
    /// <summary>
    /// The default is true, so the amounts depend only on the context's ShowBalance until a page
    /// sets this to false.
    /// </summary>
    public static readonly BindableProperty CanShowBalanceProperty = BindableProperty.Create(nameof(CanShowBalance), typeof(bool), typeof(DefaultPaymentCard), true);
    /// <summary>
    /// True gives a stroke of 1 and false gives 0. Because propertyChanged does not run for the
    /// false default, the constructor sets 0 itself.
    /// </summary>
    public static readonly BindableProperty CanHaveBorderProperty = BindableProperty.Create(nameof(CanHaveBorder), typeof(bool), typeof(DefaultPaymentCard), propertyChanged: (b, _, n) => ((DefaultPaymentCard)b).StrokeThickness = (bool)n ? 1 : 0);

    public DefaultPaymentCard()
    {
        // A dynamic resource stays linked to its key, so replacing TokenFrame in the resources
        // restyles cards that already exist.
        SetDynamicResource(StyleProperty, "TokenFrame");
        // A local value outranks any stroke thickness that TokenFrame sets, so the card has no
        // border until CanHaveBorder is set to true.
        StrokeThickness = 0;
        // These paths have no source, so they resolve against the inherited BindingContext (the
        // card's view model) and not against the control.
        SetBinding(BackgroundColorProperty, new Binding("BackgroundColor"));
        SetBinding(SemanticProperties.DescriptionProperty, new Binding("AccessibilityTextCardName"));

        var name = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        name.SetBinding(Label.TextProperty, new Binding("MainText"));
        name.SetBinding(Label.TextColorProperty, new Binding("TextColor"));

        var balance = new Label { StyleClass = new List<string> { "LabelMediumFontSize" } };
        balance.SetBinding(Label.TextProperty, new Binding("BalanceLabel"));
        balance.SetBinding(Label.TextColorProperty, new Binding("BalanceTextColor"));
        balance.SetBinding(SemanticProperties.DescriptionProperty, new Binding("BalanceAccessibilityLabel"));

        var traveledToday = new Label { StyleClass = new List<string> { "LabelSmallFontSize" } };
        traveledToday.SetBinding(Label.TextProperty, new Binding("TraveledTodayLabel"));
        traveledToday.SetBinding(Label.TextColorProperty, new Binding("TextColor"));
        traveledToday.SetBinding(SemanticProperties.DescriptionProperty, new Binding("TraveledTodayAccessibilityLabel"));

        var amounts = new VerticalStackLayout { Children = { balance, traveledToday } };
        // The first binding reads the context, and the second reads this control through source:
        // this. For example, ShowBalance true with CanShowBalance false gives false, which hides
        // both amount labels.
        amounts.SetBinding(IsVisibleProperty, new MultiBinding
        {
            Bindings = { new Binding("ShowBalance"), new Binding(nameof(CanShowBalance), source: this) },
            Converter = new AllTrueConverter()
        });

        Padding = new Thickness(16);
        Content = new VerticalStackLayout { Spacing = 8, Children = { name, amounts } };
    }

    public bool CanHaveShadow
    {
        get => (bool)GetValue(CanHaveShadowProperty);
        set => SetValue(CanHaveShadowProperty, value);
    }

    public bool CanShowBalance
    {
        get => (bool)GetValue(CanShowBalanceProperty);
        set => SetValue(CanShowBalanceProperty, value);
    }

    public bool CanHaveBorder
    {
        get => (bool)GetValue(CanHaveBorderProperty);
        set => SetValue(CanHaveBorderProperty, value);
    }

    private sealed class AllTrueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Only a boxed true passes. Null, an unset value or any non-bool counts as false, so a
        /// context without ShowBalance hides the amounts.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) => values.All(v => v is true);
        /// <summary>
        /// The visibility binding is one-way, so nothing ever converts back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
    }
}
