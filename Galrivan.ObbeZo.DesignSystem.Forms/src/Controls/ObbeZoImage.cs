namespace Galrivan.ObbeZo.DesignSystem.Forms.Controls;

/// <summary>
/// Image whose single-colour icon is tinted with Color; null keeps the image's own colours.
/// </summary>
public class ObbeZoImage : Image
{
    public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ObbeZoImage));

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }
}
