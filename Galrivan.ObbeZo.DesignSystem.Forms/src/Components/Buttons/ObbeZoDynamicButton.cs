namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

/// <summary>
/// Table button with an icon by default and a spoken hint.
/// </summary>
public class ObbeZoDynamicButton : ObbeZoTableButton
{
    public static readonly BindableProperty AccessibilityHintProperty = BindableProperty.Create(nameof(AccessibilityHint), typeof(string), typeof(ObbeZoDynamicButton), propertyChanged: (b, _, n) => SemanticProperties.SetHint(b, (string)n));

    public ObbeZoDynamicButton()
    {
        HasIcon = true;
    }

    public string AccessibilityHint
    {
        get => (string)GetValue(AccessibilityHintProperty);
        set => SetValue(AccessibilityHintProperty, value);
    }
}
