/*
 * Builds the data template for a grouped trip list. Each group shows a themed name header above a
 * stack of trip items, and each item's template is chosen by a selector. Both the colours and the
 * selector are looked up as resources, first on the page and then on the application.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;

[ExcludeFromCodeCoverage]
public partial class BlockedPaymentCardDebtCausePage :
    BaseModalPage
{
    private DataTemplate CreateTripSummaryGroupTemplate()
    {
        // The factory runs for each rendered group, so every group gets its own fresh layout tree.
        return new DataTemplate(() =>
        {
            var groupLayout = new VerticalStackLayout();

            var header = new VerticalStackLayout
            {
                Padding = new Thickness(0, 16, 0, 8)
            };

            var nameLabel = new Label
            {
                StyleClass = new List<string> { "LabelSmallFontSize" }
            };
            nameLabel.SetBinding(Label.TextProperty, nameof(TripSummaryViewGroup.Name));
            // The first colour applies in the light theme and the second in the dark theme.
            nameLabel.SetAppTheme<object>(Label.TextColorProperty, FindResource("ObbeZoBlue700"), FindResource("ObbeZoWhite"));
            header.Children.Add(nameLabel);
            groupLayout.Children.Add(header);

            var trips = new VerticalStackLayout();
            // If the resource is missing or not a selector, the cast yields null.
            BindableLayout.SetItemTemplateSelector(trips, FindResource("TripItemDataTemplateSelector") as DataTemplateSelector);
            // "." binds the group object itself as the trip collection.
            trips.SetBinding(BindableLayout.ItemsSourceProperty, ".");
            trips.Padding = new Thickness(0);
            trips.Spacing = 8;
            groupLayout.Children.Add(trips);

            return groupLayout;
        });
    }

    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        // If neither the page nor the application has the key, or there is no application, value
        // stays null from the failed page lookup.
        Application.Current?.Resources.TryGetValue(key, out value);
        return value;
    }
}
