/*
 * Pairs a visible ObbeZoButton showing Text with a hidden FormDatePicker bound to Date and the
 * date range. OnClickCommand focuses the hidden picker, which opens the platform date dialog. A
 * pick writes Date and sets Touched, and the base class then refreshes Text.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

/// <summary>
/// Day picker shown as a form button; tapping it opens the hidden platform date picker.
/// </summary>
public class ObbeZoDatePicker : ObbeZoCustomDatePicker
{
    public ObbeZoDatePicker()
    {
        var datePicker = new FormDatePicker { IsVisible = false };
        datePicker.SetBinding(DatePicker.MinimumDateProperty, new Binding(nameof(MinimumDate), source: this));
        datePicker.SetBinding(DatePicker.MaximumDateProperty, new Binding(nameof(MaximumDate), source: this));
        datePicker.SetBinding(DatePicker.DateProperty, new Binding(nameof(Date), source: this));
        datePicker.DateSelected += (_, e) =>
        {
            // NewDate can be null; the current Date is then kept.
            Date = e.NewDate ?? Date;
            Touched = true;
        };

        var button = new Buttons.ObbeZoButton();
        button.SetBinding(Button.TextProperty, new Binding(nameof(Text), source: this));
        button.SetBinding(Button.CommandProperty, new Binding(nameof(OnClickCommand), source: this));
        // The button is left out of the accessibility tree.
        AutomationProperties.SetIsInAccessibleTree(button, false);

        OnClickCommand = new Command(() => datePicker.Focus());
        Content = new Grid { Children = { button, datePicker } };
        // Fills in the placeholder at the start, since changed callbacks do not fire for default
        // values.
        UpdateText();
    }
}
