/*
 * A content view that keeps its trip view model and checkbox flag as bindable property values, so
 * XAML bindings and code assignments share one store.
 */
using CommunityToolkit.Mvvm.Messaging;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Trips;

namespace Galrivan.ObbeZo.App.Forms.Controls;

public partial class TripSupplementItemView : ContentView
{
    public TripSupplementItemView()
    {
        // Builds the elements declared in the paired XAML; this must run before they are used.
        InitializeComponent();
    }

    public TripSummaryViewModel TripViewModel
    {
        get => (TripSummaryViewModel)GetValue(TripViewModelProperty);
        set => SetValue(TripViewModelProperty, value);
    }

    public bool ShowCheckbox
    {
        get => (bool)GetValue(ShowCheckboxProperty);
        set => SetValue(ShowCheckboxProperty, value);
    }
}
