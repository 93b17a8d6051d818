/*
 * Builds the list-item template for the trip-selection page. Each item is a styled Border around a
 * TripItemView with its checkbox shown, and tapping the Border runs that item's own tap command.
 * FindStyle looks up the Border's style, checking page resources first and then application
 * resources.
 */
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

public partial class TripExportSelectTripsPage : BaseContentPage
{
    #region Lifecycle

    public TripExportSelectTripsPage(ITripExportSelectTripsViewModel viewModel) : base(viewModel)
    {
        // The view model is set as binding context before InitializeComponent, so XAML bindings
        // resolve against it from the start.
        BindingContext = model = viewModel;
        InitializeComponent();
    }

    #endregion

    #region Templates

    private DataTemplate CreateTripItemTemplate()
    {
        return new DataTemplate(() =>
        {
            var border = new Border
            {
                Style = FindStyle("BorderRadiusOnly"),
                StyleClass = new List<string> { "ListItemShadow", "ListItemBorder", "TripItemViewBackground" },
                Margin = new Thickness(0)
            };

            var tapGesture = new TapGestureRecognizer();
            // The path is resolved against each item's binding context, so every row runs its own
            // item's command.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(TripSummaryViewModel.OnTapItemCommand));
            border.GestureRecognizers.Add(tapGesture);

            var tripItemView = new TripItemView();
            // SelfPath passes the whole item object, not one of its properties.
            tripItemView.SetBinding(TripItemView.TripViewModelProperty, Binding.SelfPath);
            tripItemView.SetValue(TripItemView.ShowCheckboxProperty, true);

            border.Content = tripItemView;
            return border;
        });
    }

    private Style FindStyle(string key)
    {
        // If the key is missing from both dictionaries, or the value is not a Style, null is
        // returned and the Border keeps no style.
        if (Resources.TryGetValue(key, out var value) ||
            (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value)))
        {
            return value as Style;
        }

        return null;
    }

    #endregion
}
