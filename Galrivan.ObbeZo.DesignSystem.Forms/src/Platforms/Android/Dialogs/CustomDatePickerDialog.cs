/*
 * Base dialog fragment for pickers with two NumberPicker wheels. Subclasses build the dialog, fill
 * both wheels and clamp them in SetMaxMinDate. Once a subclass subscribes the scroll handler, each
 * scroll of the second wheel runs that clamp again. Date seeds the selection, and Dispose detaches
 * the handler and releases both wheels.
 */
using System;
using Android.App;
using Android.Widget;
using AndroidX.Fragment.App;
using Android.OS;
using AndroidView = Android.Views.View;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Platforms.Android.Dialogs
{
    public abstract class CustomDatePickerDialog : DialogFragment
    {
        /// <summary>
        /// Subclasses assign both wheels in OnCreateDialog, so they are null before that and after
        /// Dispose.
        /// </summary>
        protected NumberPicker FirstPicker;
        protected NumberPicker SecondPicker;

        public event EventHandler<DateTime> OnDateTimeChanged;
        public event EventHandler<DateTime> OnClosed;

        public DateTime? MinDate { get; set; }

        public DateTime? MaxDate { get; set; }

        public DateTime? Date { get; set; }

        public bool InfiniteScroll { get; set; }

        public abstract override Dialog OnCreateDialog(Bundle savedInstanceState);

        public void Hide() => Dialog?.Hide();

        protected abstract void InitializeFirstPicker(int selectedValue);

        protected abstract void InitializeSecondPicker(int selectedValue);

        protected abstract void SetMaxMinDate(DateTime? maxDate, DateTime? minDate);

        protected override void Dispose(bool disposing)
        {
            if (SecondPicker != null)
            {
                // The scroll handler is removed before disposal so the picker no longer calls back
                // into this fragment.
                SecondPicker.ScrollChange -= SecondPicker_ScrollChange;
                SecondPicker.Dispose();
                SecondPicker = null;
            }

            FirstPicker?.Dispose();
            FirstPicker = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Bounds are recomputed from the second wheel's current value, whatever the scroll offsets
        /// are.
        /// </summary>
        protected void SecondPicker_ScrollChange(object sender, AndroidView.ScrollChangeEventArgs e) => SetMaxMinDate(MaxDate, MinDate);

        protected virtual void OnDateTimeChangedEvent(object sender, DateTime e) => OnDateTimeChanged?.Invoke(sender, e);

        protected virtual void OnClosedEvent(object sender, DateTime e) => OnClosed?.Invoke(sender, e);

        /// <summary>
        /// A null Date falls back to the current local date and time.
        /// </summary>
        protected DateTime GetSelectedDate() => Date ?? DateTime.Now;

    }
}
