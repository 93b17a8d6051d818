/*
 * Builds the visual for one trip supplement list item in code: a padded stack holding a shadowed
 * border around an item view bound to the item itself. Styles resolve from page resources first,
 * then application resources.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class TripsPage : TabContentPage
{
    private object LoadTripSupplementTemplate()
    {
        var layout = new VerticalStackLayout
        {
            Padding = new Thickness(20, 0)
        };
        layout.Style = FindStaticStyle("HideSelectionState");

        var border = new Border();
        border.Style = FindStaticStyle("BorderShadowOnly");

        var itemView = new TripSupplementItemView();
        // The "." path hands the whole bound item, not one of its properties, to the view's trip
        // view model.
        itemView.SetBinding(TripSupplementItemView.TripViewModelProperty, new Binding("."));

        border.Content = itemView;
        layout.Children.Add(border);
        return layout;
    }

    private Style FindStaticStyle(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var pageValue))
        {
            return (Style)pageValue;
        }

        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
        {
            return (Style)appValue;
        }

        // A key missing from both dictionaries fails here instead of leaving the style unset.
        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }
}
