/*
 * Keeps the date, its range, the placeholder, the format and the Touched flag as bindable
 * properties, and derives Text and TextColorCode from them. Changes to Date, Placeholder,
 * DateFormat or Touched go through OnDisplayChanged. That method recomputes Text through the
 * virtual UpdateText and raises TextColorCode. MinimumDate and MaximumDate are only stored here,
 * for derived pickers to bind. Date and Touched bind two-way by default, so a picked date flows
 * back to the bound view model.
 */
using System.Windows.Input;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

/// <summary>
/// Base of the date pickers shown as a form button: Text is what the button shows, placeholder
/// until a date is picked (Touched), then the date in DateFormat. Derived pickers open their own
/// input through OnClickCommand.
/// </summary>
public class ObbeZoCustomDatePicker : ContentView
{
    /// <summary>
    /// DateTime.Today is read once, when the static field is initialised, and is not read again for
    /// each new picker.
    /// </summary>
    public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(ObbeZoCustomDatePicker), DateTime.Today, BindingMode.TwoWay, propertyChanged: OnDisplayChanged);
    public static readonly BindableProperty MinimumDateProperty = BindableProperty.Create(nameof(MinimumDate), typeof(DateTime), typeof(ObbeZoCustomDatePicker), DateTime.MinValue);
    public static readonly BindableProperty MaximumDateProperty = BindableProperty.Create(nameof(MaximumDate), typeof(DateTime), typeof(ObbeZoCustomDatePicker), DateTime.MaxValue);
    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ObbeZoCustomDatePicker), propertyChanged: OnDisplayChanged);
    /// <summary>
    /// "d" is the standard short date pattern, which is formatted in CurrentUICulture by
    /// UpdateText.
    /// </summary>
    public static readonly BindableProperty DateFormatProperty = BindableProperty.Create(nameof(DateFormat), typeof(string), typeof(ObbeZoCustomDatePicker), "d", propertyChanged: OnDisplayChanged);
    /// <summary>
    /// Text is output only and has no change callback. A value set from outside is replaced at the
    /// next display change.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ObbeZoCustomDatePicker));
    public static readonly BindableProperty TouchedProperty = BindableProperty.Create(nameof(Touched), typeof(bool), typeof(ObbeZoCustomDatePicker), false, BindingMode.TwoWay, propertyChanged: OnDisplayChanged);
    public static readonly BindableProperty OnClickCommandProperty = BindableProperty.Create(nameof(OnClickCommand), typeof(ICommand), typeof(ObbeZoCustomDatePicker));

    public DateTime Date
    {
        get => (DateTime)GetValue(DateProperty);
        set => SetValue(DateProperty, value);
    }

    public DateTime MinimumDate
    {
        get => (DateTime)GetValue(MinimumDateProperty);
        set => SetValue(MinimumDateProperty, value);
    }

    public DateTime MaximumDate
    {
        get => (DateTime)GetValue(MaximumDateProperty);
        set => SetValue(MaximumDateProperty, value);
    }

    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public string DateFormat
    {
        get => (string)GetValue(DateFormatProperty);
        set => SetValue(DateFormatProperty, value);
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public bool Touched
    {
        get => (bool)GetValue(TouchedProperty);
        set => SetValue(TouchedProperty, value);
    }

    public ICommand OnClickCommand
    {
        get => (ICommand)GetValue(OnClickCommandProperty);
        set => SetValue(OnClickCommandProperty, value);
    }

    /// <summary>
    /// Colour resource key for the button text: the placeholder is greyed out.
    /// </summary>
    public string TextColorCode => Touched ? "ObbeZoBlue700" : "ObbeZoGreyBlue500";

    /// <summary>
    /// Virtual, so a derived picker can produce a different text. Its constructor can call it to
    /// fill Text at the start.
    /// </summary>
    protected virtual void UpdateText()
    {
        // With Touched false the button shows Placeholder; with Touched true it shows Date in
        // DateFormat.
        Text = Touched ? Date.ToString(DateFormat, System.Globalization.CultureInfo.CurrentUICulture) : Placeholder;
    }

    private static void OnDisplayChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var picker = (ObbeZoCustomDatePicker)bindable;
        picker.UpdateText();
        // TextColorCode has no bindable property behind it, so its change has to be raised by
        // hand.
        picker.OnPropertyChanged(nameof(TextColorCode));
    }
}
