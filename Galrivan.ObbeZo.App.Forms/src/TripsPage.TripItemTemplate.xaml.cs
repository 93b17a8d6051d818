/*
 * Builds the per-item template for trips: each item becomes a TripItemView bound to the whole
 * item, wrapped in a styled Border inside a padded stack. Styles are looked up by key, first in
 * the page's own resources, then in the application's.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TripsPage : TabContentPage
{
    private DataTemplate CreateTripSummaryItemTemplate() => new DataTemplate(() =>
    {
        var tripItemView = new TripItemView();
        // The "." path binds the view model property to the item object itself, not to one of its
        // properties.
        tripItemView.SetBinding(TripItemView.TripViewModelProperty, new Binding("."));

        var border = new Border
        {
            Style = FindStyleResource("BorderShadowOnly"),
            StyleClass = new List<string> { "TripItemViewBackground" },
            Content = tripItemView
        };

        // Horizontal padding of 20 on both sides, none vertically.
        var layout = new VerticalStackLayout
        {
            Padding = new Thickness(20d, 0d),
            Style = FindStyleResource("HideSelectionState")
        };
        layout.Children.Add(border);

        return layout;
    });

    private Style FindStyleResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            // A resource found under the key but not a Style yields null here, and the application
            // resources are not checked.
            return value as Style;
        }

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value as Style;
        }

        return null;
    }
}
