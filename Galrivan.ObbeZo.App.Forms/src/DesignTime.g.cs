using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace Galrivan.ObbeZo.App.Forms.Pages {
    public partial class TripsPage : global::Galrivan.ObbeZo.App.Forms.Pages.TabContentPage {

        private sealed partial class hp {
            internal object LoadDataTemplate() {
                var layout = new VerticalStackLayout();
                layout.Padding = new Thickness(20d, 8d);
                layout.Style = (Style)FindResource("HideSelectionState");

                var label = new Label();
                label.SetBinding(Label.TextProperty, "Name");
                label.StyleClass = new List<string> { "LabelSmallFontSize" };
                label.SetAppTheme(Label.TextColorProperty, FindResource("ObbeZoBlue700"), FindResource("ObbeZoWhite"));
                label.SetBinding(
                    global::Maui.Skeleton.Skeleton.IsBusyProperty,
                    new Binding(
                        "TripsPageViewModel.PaymentCardWithMessageViewModel.State",
                        converter: (IValueConverter)FindResource("LayoutStateToBusyConverter"),
                        source: ((INameScope)_scope0).FindByName("This")));
                label.SetAppTheme(global::Maui.Skeleton.Skeleton.BackgroundColorProperty, FindResource("ObbeZoGrey300"), FindResource("ObbeZoGrey800"));

                layout.Children.Add(label);
                return layout;
            }

            private object FindResource(string key) {
                foreach (var parent in parentValues) {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value)) {
                        return value;
                    }
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
