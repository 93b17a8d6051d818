/*
 * Registers three two-way bindable properties on the trip item control, letting a page bind a trip
 * summary, a correction command that takes a summary, and a checkbox flag.
 */
using Microsoft.Maui.Controls;

using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Forms.Controls
{
    public partial class TripItemView : ContentView
    {
        /// <summary>
        /// Two-way mode lets a value set on the control flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty TripViewModelProperty = BindableProperty.Create(
            nameof(TripViewModel), typeof(TripSummaryViewModel), typeof(TripItemView), null, BindingMode.TwoWay);

        /// <summary>
        /// The command's parameter type matches the summary type held by TripViewModel.
        /// </summary>
        public static readonly BindableProperty StartCorrectionCommandProperty = BindableProperty.Create(
            nameof(StartCorrectionCommand), typeof(Command<TripSummaryViewModel>), typeof(TripItemView), null, BindingMode.TwoWay);

        public static readonly BindableProperty ShowCheckboxProperty = BindableProperty.Create(
            nameof(ShowCheckbox), typeof(bool), typeof(TripItemView), null, BindingMode.TwoWay);
	}
}
