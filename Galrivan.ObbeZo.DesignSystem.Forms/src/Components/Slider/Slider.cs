/*
 * Wraps the platform slider so its raw value is snapped to a multiple of Scale and written to
 * Value, which flows back into the inner slider through the binding. Each change of Value also
 * raises a change for ValueText, so the label above shows the number with its unit.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Slider;

/// <summary>
/// Slider from MinValue to MaxValue in steps of Scale, with the chosen value and its unit shown
/// above it.
/// </summary>
public class Slider : ContentView
{
    public static readonly BindableProperty MinValueProperty = BindableProperty.Create(nameof(MinValue), typeof(double), typeof(Slider), 0d);
    public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(double), typeof(Slider), 1d);
    public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(Slider), 1d);
    public static readonly BindableProperty UnitOfMeasureProperty = BindableProperty.Create(nameof(UnitOfMeasure), typeof(string), typeof(Slider));
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(Slider), 0d, BindingMode.TwoWay, propertyChanged: (b, _, _) => ((Slider)b).OnPropertyChanged(nameof(ValueText)));

    public Slider()
    {
        var valueLabel = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        valueLabel.SetBinding(Label.TextProperty, new Binding(nameof(ValueText), source: this));
        var slider = new Microsoft.Maui.Controls.Slider();
        slider.SetBinding(Microsoft.Maui.Controls.Slider.MaximumProperty, new Binding(nameof(MaxValue), source: this));
        slider.SetBinding(Microsoft.Maui.Controls.Slider.MinimumProperty, new Binding(nameof(MinValue), source: this));
        slider.SetBinding(Microsoft.Maui.Controls.Slider.ValueProperty, new Binding(nameof(Value), source: this));
        // Snaps with Math.Round's default to-even rounding: Scale 0.5 and 2.3 give 4.6, rounded to
        // 5, so 2.5; 1.25 with Scale 0.5 gives 2.5, rounded to 2, so 1. A Scale of zero or below
        // passes the raw value through.
        slider.ValueChanged += (_, e) => Value = Scale > 0 ? Math.Round(e.NewValue / Scale) * Scale : e.NewValue;
        Content = new VerticalStackLayout { Children = { valueLabel, slider } };
    }

    public double MinValue { get => (double)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }
    public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
    /// <summary>
    /// Hides VisualElement.Scale; through this type the name means the step size.
    /// </summary>
    public new double Scale { get => (double)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }
    public string UnitOfMeasure { get => (string)GetValue(UnitOfMeasureProperty); set => SetValue(UnitOfMeasureProperty, value); }
    public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

    /// <summary>
    /// Trim drops the trailing space when UnitOfMeasure is null or empty; the number is formatted
    /// with the current culture.
    /// </summary>
    public string ValueText => $"{Value} {UnitOfMeasure}".Trim();
}
