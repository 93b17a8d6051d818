/*
 * Builds the placeholder card in code. Both labels and the tap recogniser bind to the control's
 * own bindable properties, so a page sets the texts and the command on the control rather than
 * through a BindingContext. A tap on the border runs whatever Command holds at that moment. The
 * look comes from the TokenFrame dynamic resource and the label style classes.
 */
using System.Windows.Input;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCards;

/// <summary>
/// Shown when no card is linked yet; tapping it runs Command (add a card).
/// </summary>
public class EmptyPaymentCard : Border
{
    public static readonly BindableProperty PaymentCardEmptyStateMainTextProperty = BindableProperty.Create(nameof(PaymentCardEmptyStateMainText), typeof(string), typeof(EmptyPaymentCard));
    public static readonly BindableProperty PaymentCardEmptyStateSubTextProperty = BindableProperty.Create(nameof(PaymentCardEmptyStateSubText), typeof(string), typeof(EmptyPaymentCard));
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EmptyPaymentCard));

    public EmptyPaymentCard()
    {
        SetDynamicResource(StyleProperty, "TokenFrame");
        var mainText = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        // Because of source: this, these labels ignore the inherited BindingContext, unlike the
        // labels of DefaultPaymentCard.
        mainText.SetBinding(Label.TextProperty, new Binding(nameof(PaymentCardEmptyStateMainText), source: this));
        var subText = new Label { StyleClass = new List<string> { "LabelSmallFontSize" } };
        subText.SetBinding(Label.TextProperty, new Binding(nameof(PaymentCardEmptyStateSubText), source: this));

        var tap = new TapGestureRecognizer();
        // The binding keeps the recogniser's command in step with Command, so a command assigned
        // after construction still runs on tap.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        // The recogniser sits on the border itself, so taps on the 16-unit padding also count.
        GestureRecognizers.Add(tap);

        Padding = new Thickness(16);
        Content = new VerticalStackLayout { Spacing = 4, Children = { mainText, subText } };
    }

    public string PaymentCardEmptyStateMainText
    {
        get => (string)GetValue(PaymentCardEmptyStateMainTextProperty);
        set => SetValue(PaymentCardEmptyStateMainTextProperty, value);
    }

    public string PaymentCardEmptyStateSubText
    {
        get => (string)GetValue(PaymentCardEmptyStateSubTextProperty);
        set => SetValue(PaymentCardEmptyStateSubTextProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
}
