/*
 * Extends the base button with bindable icon settings and a highlight flag that holds the control
 * in the "Focused" visual state. The state is set in two places: ChangeVisualState lets the base
 * pick a state and then overrides it, and OnPropertyChanged switches state as soon as the flag
 * flips. Icon color falls back to text color, so text-color changes are re-announced as icon-color
 * changes.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ObbeZoIconButton : ObbeZoButton
{
	public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(ObbeZoIconButton), null, BindingMode.OneWay);

	public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(string), typeof(ObbeZoIconButton), null, BindingMode.OneWay);

	public static readonly BindableProperty IconWidthProperty = BindableProperty.Create(nameof(IconWidth), typeof(double), typeof(ObbeZoIconButton), null, BindingMode.OneWay);

	public static readonly BindableProperty IconHeightProperty = BindableProperty.Create(nameof(IconHeight), typeof(double), typeof(ObbeZoIconButton), null, BindingMode.OneWay);

	public static readonly BindableProperty HighlightButtonProperty = BindableProperty.Create(nameof(HighlightButton), typeof(bool), typeof(ObbeZoIconButton), null, BindingMode.OneWay);

	public Color IconColor
	{
		// An unset icon color reads as null and falls back to TextColor, so with TextColor red and
		// no IconColor the icon is red.
		get { return (Color?)GetValue(IconColorProperty) ?? TextColor; }
		set { SetValue(IconColorProperty, value); }
	}

	public string IconSource
	{
		get { return (string)GetValue(IconSourceProperty); }
		set { SetValue(IconSourceProperty, value); }
	}

	public double IconWidth
	{
		get { return (double)GetValue(IconWidthProperty); }
		set { SetValue(IconWidthProperty, value); }
	}

	public double IconHeight
	{
		get { return (double)GetValue(IconHeightProperty); }
		set { SetValue(IconHeightProperty, value); }
	}

	public bool HighlightButton
	{
		get { return (bool)GetValue(HighlightButtonProperty); }
		set { SetValue(HighlightButtonProperty, value); }
	}

	public ObbeZoIconButton()
	{
		InitializeComponent();
	}

	protected override void ChangeVisualState()
	{
		base.ChangeVisualState();
		// Runs after the base has chosen a state, so a highlighted button that is not pressed ends
		// in Focused; while pressed, the base state stands.
		if (!base.IsPressed && HighlightButton)
		{
			global::Microsoft.Maui.Controls.VisualStateManager.GoToState(this, "Focused");
		}
	}

	protected override void OnPropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
	{
		base.OnPropertyChanged(propertyName);
		if (propertyName == "HighlightButton")
		{
			global::Microsoft.Maui.Controls.VisualStateManager.GoToState(this, HighlightButton ? "Focused" : "Normal");
		}
		if (propertyName == "TextColor")
		{
			// IconColor's value can come from TextColor, so anything bound to IconColor must be
			// notified as well.
			OnPropertyChanged("IconColor");
		}
	}
}
