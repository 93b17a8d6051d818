/*
 * Shows the ISO week number of the chosen date as text, or the placeholder until the user picks a
 * date. A click focuses the inner week picker input, and a selection copies its date back and
 * marks the control touched.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public partial class ObbeZoWeekYearPicker : ObbeZoCustomDatePicker
{
    public ObbeZoWeekYearPicker()
    {
        this.InitializeComponent();

        this.Touched = false;

        this.Text = string.Empty;

        this.OnClickCommand = new Command(() =>
        {
            // Clears the focus flag first so Focus() is requested even if the input already counts
            // as focused.
            this.WeekPickerInput.Handler.VirtualView.IsFocused = false;
            this.WeekPickerInput.Focus();
        });
    }

    protected override void UpdateText()
    {
        if (this.Touched)
        {
            // ISO weeks start on Monday, and week 1 is the week holding the year's first Thursday.
            var weekNumber = System.Globalization.ISOWeek.GetWeekOfYear(this.Date);
            this.Text = $"Week {weekNumber}";
        }
        else
        {
            this.Text = this.Placeholder;
        }
    }

    private void WeekPickerInput_OnDateSelected(object sender, DateChangedEventArgs e)
    {
        this.Date = this.WeekPickerInput.Date;
        this.Touched = true;
    }
}
