/*
 * Declares only the values an overlay presents: icon and its tint, title, formatted body, spoken
 * label and a content visibility flag. It has no layout or behaviour of its own, so whatever
 * template or subclass displays it decides how each value is used.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.PaymentCardOverlays;

/// <summary>
/// Base of the overlays shown on a payment card; the derived view's control template lays out
/// these values.
/// </summary>
public class OverlayBase : ContentView
{
    public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(OverlayBase));
    /// <summary>
    /// No default value, so the tint is null until set.
    /// </summary>
    public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(OverlayBase));
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(OverlayBase));
    /// <summary>
    /// A FormattedString, so the body can mix spans with different styles; callers may also pass
    /// plain text through its implicit conversion from string.
    /// </summary>
    public static readonly BindableProperty BodyProperty = BindableProperty.Create(nameof(Body), typeof(FormattedString), typeof(OverlayBase));
    /// <summary>
    /// Only stored here; this class does not copy it into SemanticProperties, so it reaches screen
    /// readers only if something binds it there.
    /// </summary>
    public static readonly BindableProperty AccessibilityLabelProperty = BindableProperty.Create(nameof(AccessibilityLabel), typeof(string), typeof(OverlayBase));
    /// <summary>
    /// Defaults to true, so an overlay's content shows unless a caller turns it off.
    /// </summary>
    public static readonly BindableProperty ContentVisibleProperty = BindableProperty.Create(nameof(ContentVisible), typeof(bool), typeof(OverlayBase), true);

    public ImageSource Icon
    {
        get => (ImageSource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public Color IconColor
    {
        get => (Color)GetValue(IconColorProperty);
        set => SetValue(IconColorProperty, value);
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public FormattedString Body
    {
        get => (FormattedString)GetValue(BodyProperty);
        set => SetValue(BodyProperty, value);
    }

    public string AccessibilityLabel
    {
        get => (string)GetValue(AccessibilityLabelProperty);
        set => SetValue(AccessibilityLabelProperty, value);
    }

    public bool ContentVisible
    {
        get => (bool)GetValue(ContentVisibleProperty);
        set => SetValue(ContentVisibleProperty, value);
    }
}
