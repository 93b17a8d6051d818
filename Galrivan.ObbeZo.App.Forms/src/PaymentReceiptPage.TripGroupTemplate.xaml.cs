/*
 * Builds, in code, the view for one trip summary group. The header label shows the group's Name
 * and shows a skeleton placeholder while the page's receipt state maps to busy. The list below it
 * renders the group's items with a template selector. Every style resource is looked up through
 * GetResource.
 */
using CommunityToolkit.Maui.Alerts;
using System.Collections.Generic;

using Maui.Skeleton;

using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using Galrivan.ObbeZo.App.Client;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentReceiptPage : BaseContentPage
{
    // Template for one group of trips: a header with the group name and the group's trips below it.
    private View CreateTripSummaryGroupView()
    {
        var root = new VerticalStackLayout();

        var header = new VerticalStackLayout
        {
            Padding = new Thickness(0, 16, 0, 8)
        };

        var nameLabel = new Label();
        nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(TripSummaryViewGroup.Name)));
        nameLabel.StyleClass = new List<string> { "LabelSmallFontSize" };
        nameLabel.SetAppThemeColor(Label.TextColorProperty, (Color)GetResource("ObbeZoBlue700"), (Color)GetResource("ObbeZoWhite"));
        // Setting the source to the page makes the path resolve against the page's own
        // BindingContext rather than the group, so every group header follows one shared page
        // state.
        nameLabel.SetBinding(
            Skeleton.IsBusyProperty,
            new Binding(
                "BindingContext.PaymentReceiptCurrentState",
                converter: (IValueConverter)GetResource("LayoutStateToBusyConverter"),
                source: this));
        nameLabel.SetAppThemeColor(Skeleton.BackgroundColorProperty, (Color)GetResource("ObbeZoGrey300"), (Color)GetResource("ObbeZoGrey800"));

        header.Children.Add(nameLabel);
        root.Children.Add(header);

        var trips = new VerticalStackLayout();
        BindableLayout.SetItemTemplateSelector(trips, (DataTemplateSelector)GetResource("TripItemDataTemplateSelector"));
        // The path "." binds ItemsSource to the group object itself, which is this view's binding
        // context. The selector then picks a template for each item.
        trips.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("."));
        trips.Padding = new Thickness(0);
        trips.Spacing = 8;

        root.Children.Add(trips);
        return root;
    }

    private object GetResource(string key)
    {
        // Keys in the page's own resources win over application-level ones. If neither has the
        // key, or Application.Current is null, the result is null.
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }
}
