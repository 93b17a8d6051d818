/*
 * Dialog for choosing an ISO week and year: the first wheel lists weeks labelled "Week n" and the
 * second lists years. OnCreateDialog inflates the layout, sets the year before the week, since the
 * week count depends on the year, then applies the bounds. SetMaxMinDate caps the wheels at
 * today's year and week. When a minimum is given, it also sets a floor 18 months back, and it runs
 * again whenever the year wheel scrolls. Ok turns the choice into the Monday of that ISO week, and
 * both buttons raise the base class's events as well as this class's own.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using AndroidX.Fragment.App;
using System.Linq;
using System.Globalization;
using Galrivan.ObbeZo.DesignSystem.Forms.Platforms.Android.Dialogs;
using AlertDialog = Android.App.AlertDialog;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Platforms.Android
{

    public class WeekYearPickerDialog : CustomDatePickerDialog
    {

        const int MinNumberOfWeeks = 1;
        const int MinNumberOfYears = 1900;
        const int MaxNumberOfYears = 2100;
        const int MaxRetentionPeriodMonths = 18;

        /// <summary>
        /// These hide the base events of the same name, so handlers on either declaration are
        /// raised by the buttons.
        /// </summary>
        public event EventHandler<DateTime> OnDateTimeChanged;
        public event EventHandler<DateTime> OnClosed;

        /// <summary>
        /// ISO years have 52 or 53 weeks, for example 53 for 2020.
        /// </summary>
        private int MaxNumberOfWeeks(int? year) => ISOWeek.GetWeeksInYear(year ?? 52);

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new(Activity);
            var inflater = Activity.LayoutInflater;

            var selectedDate = GetSelectedDate();

            var dialog = inflater.Inflate(Resource.Layout.obbezo_date_picker_dialog, null);

            FirstPicker = (NumberPicker)dialog.FindViewById(Resource.Id.picker_first);
            SecondPicker = (NumberPicker)dialog.FindViewById(Resource.Id.picker_second);

            // The year goes first because InitializeFirstPicker reads SecondPicker.Value to size
            // the week range.
            InitializeSecondPicker(selectedDate.Year);
            InitializeFirstPicker(ISOWeek.GetWeekOfYear(selectedDate));
            SetMaxMinDate(MaxDate, MinDate);

            builder.SetView(dialog)
                .SetPositiveButton("Ok", (sender, e) =>
                {
                    // For example, year 2024 and week 1 give Monday 1 January 2024.
                    selectedDate = ISOWeek.ToDateTime(SecondPicker.Value, FirstPicker.Value, DayOfWeek.Monday);
                    OnDateTimeChangedEvent(dialog, selectedDate);
                    OnDateTimeChanged?.Invoke(dialog, selectedDate);
                })
                .SetNegativeButton("Cancel", (sender, e) =>
                {
                    Dialog.Cancel();
                    // selectedDate is the captured local, so this reports the seeded date unless
                    // Ok has already replaced it.
                    OnClosedEvent(dialog, selectedDate);
                    OnClosed?.Invoke(dialog, selectedDate);
                });
            return builder.Create();
        }

        protected override void InitializeSecondPicker(int year)
        {
            SecondPicker.MinValue = MinNumberOfYears;
            SecondPicker.MaxValue = MaxNumberOfYears;

            SecondPicker.Value = year;
            SecondPicker.ScrollChange += SecondPicker_ScrollChange;

            // Without infinite scroll the wheel stops at its ends, and blocking descendant focus
            // keeps its inner text field from taking typed input.
            if (!InfiniteScroll)
            {
                SecondPicker.WrapSelectorWheel = false;
                SecondPicker.DescendantFocusability = DescendantFocusability.BlockDescendants;
            }
        }

        protected override void InitializeFirstPicker(int week)
        {
            FirstPicker.MinValue = MinNumberOfWeeks;
            // The week count comes from the year already set on SecondPicker.
            FirstPicker.MaxValue = MaxNumberOfWeeks(SecondPicker.Value);
            var displayedValues = Enumerable.Range(FirstPicker.MinValue, FirstPicker.MaxValue)
                .Select(x => $"Week {x}").ToArray();
            FirstPicker.SetDisplayedValues(displayedValues);
            FirstPicker.Value = week;

            if (!InfiniteScroll)
            {
                FirstPicker.WrapSelectorWheel = false;
                FirstPicker.DescendantFocusability = DescendantFocusability.BlockDescendants;
            }
        }

        protected override void SetMaxMinDate(DateTime? maxDate, DateTime? minDate)
        {
            try
            {
                var now = DateTime.Today;
                // Example: on 15 June 2024 this gives 15 December 2022, which is year 2022, ISO
                // week 50.
                var minDateMonths = now.AddMonths(-MaxRetentionPeriodMonths);
                var nowYear = now.Year;
                var nowWeek = ISOWeek.GetWeekOfYear(now);
                // Labels are cleared so the bounds can change freely; they are rebuilt below.
                FirstPicker.SetDisplayedValues(null);

                // In the current year, weeks after today's week are cut off. In any other year the
                // full 52 or 53 weeks are restored.
                if (SecondPicker.Value == nowYear)
                {
                    FirstPicker.MaxValue = nowWeek;
                }
                else if (FirstPicker.MaxValue != MaxNumberOfWeeks(SecondPicker.Value))
                {
                    FirstPicker.MaxValue = MaxNumberOfWeeks(SecondPicker.Value);
                }
                // The upper year bound comes from today, not from the maxDate argument.
                SecondPicker.MaxValue = nowYear;

                // minDate only switches the floor on; the floor itself comes from the 18-month
                // window, not from minDate's value.
                if (minDate != null)
                {
                    var minDateYear = minDateMonths.Year;
                    var minDateWeek = ISOWeek.GetWeekOfYear(minDateMonths);

                    if (SecondPicker.Value == minDateYear)
                    {
                        FirstPicker.MinValue = minDateWeek;
                    }
                    else if (FirstPicker.MinValue != MinNumberOfWeeks)
                    {
                        FirstPicker.MinValue = MinNumberOfWeeks;
                    }
                    SecondPicker.MinValue = minDateYear;
                }

                // Labels are rebuilt after MinValue and MaxValue have settled.
                var displayedValues = Enumerable.Range(FirstPicker.MinValue, FirstPicker.MaxValue)
                .Select(x => $"Week {x}").ToArray();
                FirstPicker.SetDisplayedValues(displayedValues);

            }
            catch (Exception) { }
        }
    }
}
