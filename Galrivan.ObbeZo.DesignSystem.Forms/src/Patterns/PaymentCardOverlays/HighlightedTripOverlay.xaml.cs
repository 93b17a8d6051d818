/*
 * Declares an overlay whose layout is defined in compiled XAML and which adds one bindable color,
 * IconBackgroundColor, so markup, styles or data bindings can set it.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.PaymentCardOverlays;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HighlightedTripOverlay : OverlayBase
{
    /// <summary>
    /// No default value is given, so the property reads as null until something assigns it.
    /// </summary>
    public static readonly BindableProperty IconBackgroundColorProperty = BindableProperty.Create(
        nameof(IconBackgroundColor),
        typeof(Microsoft.Maui.Graphics.Color),
        typeof(HighlightedTripOverlay));

    public Microsoft.Maui.Graphics.Color IconBackgroundColor
    {
        get => (Microsoft.Maui.Graphics.Color)GetValue(IconBackgroundColorProperty);
        set => SetValue(IconBackgroundColorProperty, value);
    }
    public HighlightedTripOverlay()
    {
        // Loads the compiled XAML layout; it must run before any element defined in that markup is
        // used.
        InitializeComponent();
    }
}
