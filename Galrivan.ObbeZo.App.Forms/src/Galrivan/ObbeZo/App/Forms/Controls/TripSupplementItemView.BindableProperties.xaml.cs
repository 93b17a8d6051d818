/*
 * Registers two bindable properties so XAML or code can set or bind this view's trip summary view
 * model and checkbox flag.
 */
using Microsoft.Maui.Controls;
using SkiaSharp.Extended.UI.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Forms.Controls
{
    public partial class TripSupplementItemView : ContentView
    {
        /// <summary>
        /// Passing nameof(TripViewModel) keys the registration to that member's name, which
        /// bindings resolve.
        /// </summary>
        public static readonly BindableProperty TripViewModelProperty =
            BindableProperty.Create(nameof(TripViewModel), typeof(TripSummaryViewModel), typeof(TripSupplementItemView));

        /// <summary>
        /// Boolean flag; no default value argument is passed.
        /// </summary>
        public static readonly BindableProperty ShowCheckboxProperty =
            BindableProperty.Create(nameof(ShowCheckbox), typeof(bool), typeof(TripSupplementItemView));
    }
}
