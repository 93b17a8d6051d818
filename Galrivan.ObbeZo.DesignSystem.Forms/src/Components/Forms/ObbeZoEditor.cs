/*
 * Extends the multiline editor with two bindable styling values, a border color and a border
 * width. The class only stores these values and does not draw a border.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public class ObbeZoEditor : Editor
{
    /// <summary>
    /// No default is given, so BorderColor reads null until it is set.
    /// </summary>
    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ObbeZoEntry));
    /// <summary>
    /// The width defaults to 1.0, so a width is present even when only the color is styled.
    /// </summary>
    public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(float), typeof(ObbeZoEntry), defaultValue: 1.0f);

    public Color BorderColor
    {
        get => (Color)this.GetValue(BorderColorProperty);
        set => this.SetValue(BorderColorProperty, value);
    }

    public float BorderWidth
    {
        get { return (float)this.GetValue(BorderWidthProperty); }
        set => this.SetValue(BorderWidthProperty, value);
    }

}
