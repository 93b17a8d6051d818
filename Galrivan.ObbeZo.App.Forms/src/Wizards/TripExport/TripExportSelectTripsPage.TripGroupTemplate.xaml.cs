/*
 * Builds in code the view for one trip group: a header label bound to the group's Name, above a
 * stack whose children come from the group itself through a template selector. Resource keys are
 * looked up first in the Resources of parentValues, then in the application's resources. If
 * parentValues is null, only the application resources are searched.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

public partial class TripExportSelectTripsPage
{
    private sealed partial class TripGroupTemplate
    {
        internal object[] parentValues;

        internal object LoadDataTemplate()
        {
            var groupLabel = new Label
            {
                StyleClass = new List<string> { "LabelSmallFontSize" },
            };
            groupLabel.SetBinding(Label.TextProperty, nameof(TripSummaryViewGroup.Name));
            // The first colour applies in the light theme and the second in the dark theme.
            groupLabel.SetAppTheme(Label.TextColorProperty, FindResource("ObbeZoBlue700"), FindResource("ObbeZoWhite"));

            var headerLayout = new StackLayout
            {
                Padding = new Thickness(0, 16, 0, 8),
            };
            headerLayout.Children.Add(groupLabel);

            var tripsLayout = new StackLayout();
            tripsLayout.SetValue(BindableLayout.ItemTemplateSelectorProperty, FindResource("TripItemDataTemplateSelector"));
            // The "." path binds the items source to the group object itself.
            tripsLayout.SetBinding(BindableLayout.ItemsSourceProperty, ".");
            tripsLayout.Spacing = 8;

            var rootLayout = new StackLayout();
            rootLayout.Children.Add(headerLayout);
            rootLayout.Children.Add(tripsLayout);
            return rootLayout;
        }

        private object FindResource(string key)
        {
            if (parentValues != null)
            {
                foreach (var parent in parentValues)
                {
                    // The first matching element wins, and entries that are not VisualElement are
                    // skipped.
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue;
            }

            // A missing key throws rather than returning null, so a wrong key fails when the
            // template is built.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
