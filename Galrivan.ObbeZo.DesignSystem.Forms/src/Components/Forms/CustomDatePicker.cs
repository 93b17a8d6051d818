/*
 * Bindable date-picker view that exposes a date, its bounds, a placeholder and an infinite-scroll
 * flag as bindable properties. Only subclasses can construct it. Every write through the Date
 * property raises DateSelected through the property-changed callback, even when the same date is
 * assigned again.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class CustomDatePicker : View
{
    public static readonly BindableProperty DateProperty = BindableProperty.Create(
        propertyName: "Date",
        returnType: typeof(DateTime),
        declaringType: typeof(MonthYearPicker),
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: DatePropertyChanged);

    public static readonly BindableProperty MinimumDateProperty = BindableProperty.Create(
        propertyName: "MinimumDate",
        returnType: typeof(DateTime),
        declaringType: typeof(ObbeZoDatePicker),
        defaultValue: DateTime.MinValue,
        defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// DateTime.Today is read once, when the static field is initialized, so the default upper
    /// bound is the day the type was first used, not the current day.
    /// </summary>
    public static readonly BindableProperty MaximumDateProperty = BindableProperty.Create(
        propertyName: "MaximumDate",
        returnType: typeof(DateTime),
        declaringType: typeof(ObbeZoDatePicker),
        defaultValue: DateTime.Today,
        defaultBindingMode: BindingMode.OneWay);

    private static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(
        propertyName: "Placeholder",
        returnType: typeof(string),
        declaringType: typeof(ObbeZoDatePicker),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

    private static readonly BindableProperty InfiniteScrollProperty = BindableProperty.Create(
        propertyName: "InfiniteScroll",
        returnType: typeof(bool),
        declaringType: typeof(MonthYearPicker),
        defaultValue: true,
        defaultBindingMode: BindingMode.TwoWay);

    protected CustomDatePicker()
    {
    }

    public DateTime Date
    {
        get => (DateTime)GetValue(DateProperty);
        set
        {
            // A bindable property ignores a write that equals its current value, so passing
            // through a value one hour later forces two real changes and two DateSelected events:
            // setting a current date D again goes from D to D+1h, then from D+1h back to D.
            SetValue(DateProperty, value.AddHours(1));
            SetValue(DateProperty, value);
        }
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

    public string? Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public bool InfiniteScroll
    {
        get => (bool)GetValue(InfiniteScrollProperty);
        set => SetValue(InfiniteScrollProperty, value);
    }

    public event EventHandler<DateChangedEventArgs> DateSelected;

    /// <summary>
    /// Receives boxed DateTime values and reports them as the old and new dates; it runs once for
    /// each actual change of Date.
    /// </summary>
    private static void DatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var picker = (CustomDatePicker)bindable;
        picker.DateSelected?.Invoke(picker, new DateChangedEventArgs((DateTime)oldValue, (DateTime)newValue));
    }
}
