/*
 * Derives WeekYearPicker from CustomDatePicker; its empty constructor adds nothing.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public class WeekYearPicker : CustomDatePicker
{
    public WeekYearPicker()
    {

    }
}
