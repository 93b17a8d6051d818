/*
 * Month-year picker control that shows the placeholder until a date is picked, then the formatted
 * date. Its command refocuses the inner picker input, and a selection copies the input's date into
 * Date and sets Touched.
 */
using System;
using System.Linq;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public partial class ObbeZoMonthYearPicker : ObbeZoCustomDatePicker
{
 
    #region Constructors

    public ObbeZoMonthYearPicker()
    {
        InitializeComponent();
        Touched = false;
        Text = string.Empty;
       

        OnClickCommand = new Command(() =>
        {
            // Clearing the reported focus first keeps the following Focus call from being a no-op
            // when the input already counts as focused.
            MonthYearPickerInput.Handler.VirtualView.IsFocused = false;
            MonthYearPickerInput.Focus();
        });
    }

    #endregion

    protected override void UpdateText()
    {
        if (Touched)
        {
            var date = new TimeService().GetDateTimeLabel(Date, DateFormat);
            // Uppercases only the first character under the current UI culture, so "abc" becomes
            // "Abc"; an empty label would make First throw.
            Text = $"{char.ToUpper(date.First(), System.Globalization.CultureInfo.CurrentUICulture)}{date[1..]}";
        }
        else
        {
            Text = Placeholder;
        }
    }

    private void MonthYearPickerInput_OnDateSelected(object sender, DateChangedEventArgs e)
    {
        Date = MonthYearPickerInput.Date;
        // From now on UpdateText renders the formatted date rather than the placeholder.
        Touched = true;
    }
}
