/*
 * Extends the MAUI Button with three bindable properties for underlining and text alignment. Each
 * is backed by a static BindableProperty field that its CLR property reads and writes through
 * GetValue and SetValue, so bindings, styles and code see the same stored value.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

public class ObbeZoButton : Button
{
    /// <summary>
    /// No default value is passed here, unlike both alignment properties.
    /// </summary>
    public static readonly BindableProperty UnderlineProperty = BindableProperty.Create(nameof(Underline), typeof(bool), typeof(ObbeZoButton));
    /// <summary>
    /// Both alignment properties default to Center until set.
    /// </summary>
    public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(ObbeZoButton), TextAlignment.Center);
    public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create(nameof(VerticalTextAlignment), typeof(TextAlignment), typeof(ObbeZoButton), TextAlignment.Center);

    public bool Underline
    {
        get => (bool)GetValue(UnderlineProperty);
        set => SetValue(UnderlineProperty, value);
    }

    public TextAlignment HorizontalTextAlignment
    {
        // The cast relies on the registered TextAlignment type of the property.
        get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty);
        set => SetValue(HorizontalTextAlignmentProperty, value);
    }

    public TextAlignment VerticalTextAlignment
    {
        get => (TextAlignment)GetValue(VerticalTextAlignmentProperty);
        set => SetValue(VerticalTextAlignmentProperty, value);
    }

    public ObbeZoButton()
    {
    }
}
