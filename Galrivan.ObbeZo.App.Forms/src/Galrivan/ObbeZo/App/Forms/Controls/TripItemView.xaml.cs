/*
 * A reusable MAUI view for one trip summary whose trip, correction command and checkbox visibility
 * are kept in the BindableObject value store, so a page can set or bind them.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Forms.Controls;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TripItemView : ContentView
{
    public TripSummaryViewModel TripViewModel
    {
        // A stored value of another type makes this cast throw.
        get => (TripSummaryViewModel)GetValue(TripViewModelProperty);
        set => SetValue(TripViewModelProperty, value);
    }
    public Command<TripSummaryViewModel> StartCorrectionCommand
    {
        get => (Command<TripSummaryViewModel>)GetValue(StartCorrectionCommandProperty);
        set => SetValue(StartCorrectionCommandProperty, value);
    }
    public bool ShowCheckbox
    {
        get => (bool)GetValue(ShowCheckboxProperty);
        set => SetValue(ShowCheckboxProperty, value);
    }
    public TripItemView()
    {
        // Builds the XAML-declared children before use.
        InitializeComponent();
    }
}
