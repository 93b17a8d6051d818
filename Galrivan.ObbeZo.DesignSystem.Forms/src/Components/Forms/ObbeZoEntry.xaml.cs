/*
 * Extends the single-line entry with bindable inset, border and validation values, and feeds an
 * invalid flag into the visual state system. Setting IsInvalid triggers OnIsInvalidChanged, which
 * re-runs ChangeVisualState. That override moves an enabled, invalid entry into the "Invalid"
 * state and otherwise uses the base states. The inset and border values are only stored here.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

[ExcludeFromCodeCoverage]
public partial class ObbeZoEntry : Entry
{
    public static readonly BindableProperty InsetProperty = BindableProperty.Create(nameof(Inset), typeof(int), typeof(ObbeZoEntry));
    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ObbeZoEntry));
    public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(float), typeof(ObbeZoEntry), defaultValue: 1.0f);
    public static readonly BindableProperty IsInvalidProperty = BindableProperty.Create(nameof(IsInvalid), typeof(bool), typeof(ObbeZoEntry), propertyChanged: OnIsInvalidChanged);

    public int Inset
    {
        get => (int)this.GetValue(InsetProperty);
        set => this.SetValue(InsetProperty, value);
    }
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
    public bool IsInvalid
    {
        get => (bool)this.GetValue(IsInvalidProperty);
        set => this.SetValue(IsInvalidProperty, value);
    }
    /// <summary>
    /// A disabled entry never shows Invalid, even when flagged. Clearing the flag lets the base
    /// logic restore its usual state.
    /// </summary>
    protected override void ChangeVisualState()
    {
        if (this.IsEnabled && this.IsInvalid)
        {
            VisualStateManager.GoToState(this, "Invalid");
        }
        else
        {
            base.ChangeVisualState();
        }
    }
    /// <summary>
    /// The static callback casts the bindable object to the entry so it can re-evaluate its state.
    /// </summary>
    private static void OnIsInvalidChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((ObbeZoEntry)bindable)?.ChangeVisualState();
    }
}
