/*
 * Builds in code the row shown for one transport type on the trip export period page: a content
 * view that wraps a three-column grid holding a checkbox, a tinted icon and a name label. Each row
 * binds to its item's IsDisabled, IsSelected, TransportIcon, Name and AccessibilityLabel. Its two
 * commands are looked up on the nearest ancestor binding context of type
 * TripExportSelectPeriodPageViewModel. Screen readers treat the row as a single element.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport {
    using System.Collections.Generic;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
    using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;
    using Galrivan.ObbeZo.DesignSystem.Forms.Controls;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TripExportSelectPeriodPage : global::Galrivan.ObbeZo.App.Forms.Pages.BasePages.BaseModalPage {
        private sealed partial class TransportTypeTemplate {
            /// <summary>
            /// Each call builds a new view tree, so no controls are shared between rows.
            /// </summary>
            internal object LoadDataTemplate() {
                var contentView = new ContentView();
                AutomationProperties.SetIsInAccessibleTree(contentView, true);
                // The content view is the only element left in the accessibility tree, because the
                // grid and its children are excluded below, so a screen reader reads the whole row
                // as the item's AccessibilityLabel.
                contentView.SetBinding(SemanticProperties.DescriptionProperty, "AccessibilityLabel");

                var grid = new Grid {
                    ColumnSpacing = 8d,
                    RowSpacing = 0d
                };
                AutomationProperties.SetExcludedWithChildren(grid, true);

                var tapGestureRecognizer = new TapGestureRecognizer {
                    NumberOfTapsRequired = 1
                };
                // The command sits on the page view model and not on the item, so the binding
                // searches up the tree for that type's binding context; the item's TransportTypes
                // value is passed as the parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("TransportCheckAreaTappedCommand",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TripExportSelectPeriodPageViewModel))));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TransportTypes");
                grid.GestureRecognizers.Add(tapGestureRecognizer);

                // The checkbox and the 32-unit icon take their natural widths, and the label fills
                // the rest, cut off at its end when too long.
                grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
                grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
                grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

                var checkbox = new ObbeZoCheckbox();
                Grid.SetColumn(checkbox, 0);
                checkbox.SetBinding(ObbeZoCheckbox.IsDisabledProperty, "IsDisabled");
                AutomationProperties.SetExcludedWithChildren(checkbox, true);
                // The checkbox sends its own tap to TransportCheckTappedCommand, apart from the
                // row's TransportCheckAreaTappedCommand.
                checkbox.SetBinding(ObbeZoCheckbox.CommandProperty,
                    new Binding("TransportCheckTappedCommand",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TripExportSelectPeriodPageViewModel))));
                // Two-way: a tap on the box changes IsSelected as a tap on the row does, and the box
                // shows the selection either way.
                checkbox.SetBinding(ObbeZoCheckbox.IsCheckedProperty, new Binding("IsSelected", BindingMode.TwoWay));
                grid.Children.Add(checkbox);

                var image = new ObbeZoImage();
                Grid.SetColumn(image, 1);
                image.WidthRequest = 32d;
                image.HeightRequest = 32d;
                // The colors are read from the application resources each time a row is built, so
                // Application.Current must be set by then.
                var resources = Application.Current.Resources;
                // The icon tint is ObbeZoBlue700 in the light theme and ObbeZoWhite in the dark
                // theme.
                image.SetAppTheme<object>(ObbeZoImage.ColorProperty, resources["ObbeZoBlue700"], resources["ObbeZoWhite"]);
                AutomationProperties.SetExcludedWithChildren(image, true);
                image.HorizontalOptions = LayoutOptions.Center;
                image.VerticalOptions = LayoutOptions.Center;
                image.SetBinding(Image.SourceProperty, "TransportIcon");
                grid.Children.Add(image);

                var label = new Label();
                Grid.SetColumn(label, 2);
                AutomationProperties.SetExcludedWithChildren(label, true);
                label.LineBreakMode = LineBreakMode.TailTruncation;
                label.SetBinding(Label.TextProperty, "Name");
                label.VerticalOptions = LayoutOptions.Center;
                // Styles whose Class is LabelMediumFontSize apply to the label.
                label.StyleClass = new List<string>(1) { "LabelMediumFontSize" };
                grid.Children.Add(label);

                contentView.Content = grid;
                return contentView;
            }
        }
    }
}
