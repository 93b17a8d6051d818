/*
 * DatePicker whose explicit IDatePicker.Date setter forces change notifications, even for repeated
 * values.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public sealed class FormDatePicker : DatePicker, IDatePicker
{
    DateTime? IDatePicker.Date
    {
        get => base.Date;
        set
        {
            // The hour offset makes the next assignment differ, so it propagates.
            base.Date = value?.AddHours(1);
            base.Date = value;
            OnPropertyChanged(nameof(Date));
        }
    }
}
