/*
 * Code-behind for a payment card overlay that holds a bold body string and a text color as
 * bindable properties, so bindings and styles can set them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Styles;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.PaymentCardOverlays;

public partial class MessageOverlay : OverlayBase
{
    public static readonly BindableProperty BodyBoldProperty = BindableProperty.Create(nameof(BodyBold), typeof(string), typeof(HighlightedTripOverlay));

    /// <summary>
    /// No default value is given at registration, so this returns null until something sets it.
    /// </summary>
    public string BodyBold
    {
        get => (string)GetValue(BodyBoldProperty);
        set => SetValue(BodyBoldProperty, value);
    }

    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(HighlightedTripOverlay));

    /// <summary>
    /// Also null until set, because the property is registered without a default.
    /// </summary>
    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public MessageOverlay()
	{
		// Builds the XAML-declared content of the overlay.
		InitializeComponent();
	}
}
