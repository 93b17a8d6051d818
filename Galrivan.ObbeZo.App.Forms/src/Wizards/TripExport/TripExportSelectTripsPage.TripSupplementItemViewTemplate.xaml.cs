/*
 * Builds the per-trip item template for the select-trips list: a styled border whose tap is bound
 * to the item's OnTapItemCommand, wrapping a TripSupplementItemView bound to the item with its
 * checkbox shown.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

public partial class TripExportSelectTripsPage : BaseContentPage
{
    private DataTemplate CreateTripItemTemplate()
    {
        // The factory runs for each item the list creates, so every item gets its own border,
        // recognizer and view.
        return new DataTemplate(() =>
        {
            var border = new Border
            {
                Style = FindStyle("BorderRadiusOnly"),
                StyleClass = new List<string> { "ListItemShadow", "ListItemBorder" },
                Margin = new Thickness(0)
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            // The path resolves against the item's binding context, so each tap runs that item's
            // own command.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "OnTapItemCommand");
            border.GestureRecognizers.Add(tapGestureRecognizer);

            var tripItemView = new TripSupplementItemView();
            // The "." path passes the whole item as the view's trip view model.
            tripItemView.SetBinding(TripSupplementItemView.TripViewModelProperty, ".");
            tripItemView.SetValue(TripSupplementItemView.ShowCheckboxProperty, true);

            border.Content = tripItemView;
            return border;
        });
    }

    private Style FindStyle(string key)
    {
        // Page resources win over application resources; a missing key or a non-Style value yields
        // null.
        if (Resources.TryGetValue(key, out var value) || Application.Current?.Resources.TryGetValue(key, out value) == true)
        {
            return value as Style;
        }

        return null;
    }
}
