/*
 * Builds the per-item template for the payments list, where each item is a vertical stack holding
 * a group header and, below it, the payment itself. The header appears only on items whose
 * view-model reports IsFirst, so each group's header shows once. While the page's state maps to
 * busy, the header label draws as a skeleton placeholder. Every colour and style comes from static
 * resources looked up by key.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages;

using System.Collections.Generic;
using Maui.Skeleton;
using Microsoft.Extensions.Logging;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using XamlAnimation;

public partial class PaymentsPage : BaseContentPage
{
    /// <summary>
    /// Gets the view-model for this page.
    /// </summary>
    public PaymentsPageViewModel ViewModel => _paymentsViewModel;

    /// <summary>
    /// Creates the template that shows a payment with its optional group header.
    /// </summary>
    private DataTemplate CreatePaymentSummaryTemplate()
    {
        // The factory runs once per realized item, so each item gets its own layouts, style and
        // visual-state objects rather than sharing instances.
        return new DataTemplate(() =>
        {
            var container = new VerticalStackLayout();

            var headerLayout = new VerticalStackLayout { Padding = new Thickness(20, 8) };
            // Hidden headers take no space, so only the first payment of a group carries a visible
            // header.
            headerLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(PaymentSummaryViewModel.IsFirst));

            var headerLabel = new Label
            {
                StyleClass = new List<string> { "LabelSmallFontSize" },
            };
            headerLabel.SetBinding(Label.TextProperty, nameof(PaymentSummaryViewModel.GroupHeaderText));
            headerLabel.SetAppTheme(Label.TextColorProperty, GetStaticResource("ObbeZoBlue700"), GetStaticResource("ObbeZoWhite"));
            // The source is the page rather than the item, so the path reads the page's
            // BindingContext; the converter turns its CurrentState into the skeleton's busy flag.
            headerLabel.SetBinding(
                Skeleton.IsBusyProperty,
                new Binding(
                    "BindingContext.CurrentState",
                    converter: (IValueConverter)GetStaticResource("LayoutStateToBusyConverter"),
                    source: this));
            // The placeholder colour is light grey in the light theme and dark grey in the dark
            // one.
            headerLabel.SetAppTheme(Skeleton.BackgroundColorProperty, GetStaticResource("ObbeZoGrey300"), GetStaticResource("ObbeZoGrey800"));

            headerLayout.Children.Add(headerLabel);
            container.Children.Add(headerLayout);

            var itemLayout = new VerticalStackLayout { Padding = new Thickness(20, 0) };

            // Both states bind to the page's background, so selecting an item leaves its
            // background the same as an unselected one.
            var normalState = new VisualState { Name = "Normal" };
            normalState.Setters.Add(new Setter
            {
                Property = VisualElement.BackgroundColorProperty,
                Value = new Binding(nameof(BackgroundColor), source: this),
            });

            var selectedState = new VisualState { Name = "Selected" };
            selectedState.Setters.Add(new Setter
            {
                Property = VisualElement.BackgroundColorProperty,
                Value = new Binding(nameof(BackgroundColor), source: this),
            });

            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(normalState);
            commonStates.States.Add(selectedState);

            var itemStyle = new Style(typeof(VerticalStackLayout));
            itemStyle.Setters.Add(new Setter
            {
                Property = VisualStateManager.VisualStateGroupsProperty,
                Value = new VisualStateGroupList { commonStates },
            });
            itemLayout.Style = itemStyle;

            var paymentItemView = new PaymentItemView();
            // The path "." hands the whole item view-model to the view, not one of its properties.
            paymentItemView.SetBinding(PaymentItemView.PaymentSummaryViewModelProperty, ".");
            paymentItemView.SetValue(PaymentItemView.DisplayChevronRightProperty, true);

            // The cast throws if the resource under this key is not a Style.
            var border = new Border
            {
                Style = (Style)GetStaticResource("BorderShadowOnly"),
                Content = paymentItemView,
            };

            itemLayout.Children.Add(border);
            container.Children.Add(itemLayout);

            return container;
        });
    }
}
