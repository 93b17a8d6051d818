/*
 * Builds, in code, the visual for one payment group: a header label showing the group's name,
 * followed by a stack that repeats a nested item template for each element of the group. The
 * nested loader receives this template's objects and the same root. Resource lookups check the
 * page first, then the application.
 */
using System.Collections.Generic;
using System.Linq;
using Maui.Skeleton;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class PaymentReceiptPage : BaseContentPage
{
    private sealed partial class gc
    {
        internal object LoadDataTemplate()
        {
            VerticalStackLayout layout = new VerticalStackLayout();
            // A fresh name scope per generated instance keeps names inside repeated templates
            // apart from each other and from the page.
            NameScope.SetNameScope(layout, new NameScope());

            VerticalStackLayout headerLayout = new VerticalStackLayout();
            headerLayout.Padding = new Thickness(0, 16, 0, 8);

            Label label = new Label();
            label.SetBinding(Label.TextProperty, nameof(PaymentSummaryViewGroup.Name));
            label.StyleClass = new List<string> { "LabelSmallFontSize" };
            label.SetAppTheme(Label.TextColorProperty, FindResource("ObbeZoBlue700"), FindResource("ObbeZoWhite"));
            // The binding's source is the root element named "This", so the loading state comes
            // from the page's binding context rather than from the group.
            label.SetBinding(Skeleton.IsBusyProperty, new Binding(
                "BindingContext.PaymentReceiptCurrentState",
                converter: (IValueConverter)FindResource("LayoutStateToBusyConverter"),
                source: root.FindByName<object>("This")));
            label.SetAppTheme(Skeleton.BackgroundColorProperty, FindResource("ObbeZoGrey300"), FindResource("ObbeZoGrey800"));

            headerLayout.Children.Add(label);
            layout.Children.Add(headerLayout);

            VerticalStackLayout itemsLayout = new VerticalStackLayout();
            // Binding to "." makes the group itself the item collection.
            itemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("."));
            itemsLayout.Padding = new Thickness(0);
            itemsLayout.Spacing = 8;

            DataTemplate itemTemplate = new DataTemplate();
            gd itemLoader = new gd
            {
                parentValues = new object[] { itemTemplate, itemsLayout, layout }.Concat(parentValues).ToArray(),
                root = root
            };
            itemTemplate.LoadTemplate = itemLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(itemsLayout, itemTemplate);

            layout.Children.Add(itemsLayout);
            return layout;
        }

        private object FindResource(string key)
        {
            // A key defined on the page takes precedence over one with the same key in the
            // application resources.
            if (root.Resources.TryGetValue(key, out object value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
