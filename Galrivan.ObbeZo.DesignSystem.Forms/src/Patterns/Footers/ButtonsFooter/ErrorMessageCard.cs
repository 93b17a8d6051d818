using Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// The footer's error message in a card above the buttons.
/// </summary>
public class ErrorMessageCard : ContentView
{
    public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(ErrorMessageCard));

    public ErrorMessageCard() : this("ObbeZoMessageInlineErrorRedOrGreyBackground")
    {
    }

    protected ErrorMessageCard(string styleKey)
    {
        var message = new Message { Margin = new Thickness(0) };
        message.SetBinding(Message.TextProperty, new Binding(nameof(ErrorMessage), source: this));
        message.SetDynamicResource(StyleProperty, styleKey);
        Content = message;
    }

    public string ErrorMessage
    {
        get => (string)GetValue(ErrorMessageProperty);
        set => SetValue(ErrorMessageProperty, value);
    }
}

/// <summary>
/// The footer's error message as plain inline text, without a card.
/// </summary>
public class ErrorMessageNoCard : ErrorMessageCard
{
    public ErrorMessageNoCard() : base("ObbeZoMessageInlineErrorTransparentBackground")
    {
    }
}
