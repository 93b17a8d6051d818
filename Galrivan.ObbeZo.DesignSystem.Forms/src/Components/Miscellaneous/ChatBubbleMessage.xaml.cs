/*
 * A compiled-XAML content view for a chat message bubble, exposing its message as a bindable Text
 * string.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Miscellaneous;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ChatBubbleMessage : ContentView
{
    /// <summary>
    /// No default value is given, so Text is null until set or bound.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ChatBubbleMessage));
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public ChatBubbleMessage()
    {
        // Builds the child elements declared in the paired XAML.
        InitializeComponent();
    }
}
