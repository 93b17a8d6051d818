namespace Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;

/// <summary>
/// Carries the tint for a button's icon; the platform tints the image with TintColor.
/// </summary>
public class TintColorBehaviorWorkaround : Behavior<View>
{
    public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(TintColorBehaviorWorkaround));

    public Color TintColor
    {
        get => (Color)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }
}
