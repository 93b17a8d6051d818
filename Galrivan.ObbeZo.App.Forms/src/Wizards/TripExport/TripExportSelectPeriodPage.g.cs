using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport {
    public partial class TripExportSelectPeriodPage 
        : Galrivan.ObbeZo.App.Forms.Pages.BasePages.BaseModalPage
    {
        private sealed partial class TokenItemTemplate {
            internal object LoadDataTemplate() {
                var contentView = new ContentView();
                AutomationProperties.SetIsInAccessibleTree(contentView, true);
                contentView.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(TripExportSelectTokenViewModel.AccessibilityLabel)));

                var grid = new Grid {
                    ColumnSpacing = 8.0,
                    RowSpacing = 0.0
                };
                AutomationProperties.SetExcludedWithChildren(grid, true);

                var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("TokenCheckAreaTappedCommand", source: FindPageViewModel()));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(TripExportSelectTokenViewModel.Token)));
                grid.GestureRecognizers.Add(tapGestureRecognizer);

                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var checkbox = new ObbeZoCheckbox();
                Grid.SetColumn(checkbox, 0);
                checkbox.SetBinding(ObbeZoCheckbox.IsDisabledProperty, new Binding(nameof(TripExportSelectTokenViewModel.IsDisabled)));
                AutomationProperties.SetExcludedWithChildren(checkbox, true);
                checkbox.SetBinding(ObbeZoCheckbox.CommandProperty, new Binding("TokenCheckTappedCommand", source: FindPageViewModel()));
                checkbox.SetBinding(ObbeZoCheckbox.IsCheckedProperty, new Binding(nameof(TripExportSelectTokenViewModel.IsSelected), BindingMode.TwoWay));
                grid.Children.Add(checkbox);

                var image = new ObbeZoImage {
                    WidthRequest = 32.0,
                    HeightRequest = 32.0
                };
                Grid.SetColumn(image, 1);
                image.SetAppTheme(ObbeZoImage.ColorProperty, FindResource("ObbeZoBlue700"), FindResource("ObbeZoWhite"));
                AutomationProperties.SetExcludedWithChildren(image, true);
                image.HorizontalOptions = LayoutOptions.Center;
                image.VerticalOptions = LayoutOptions.Center;
                var iconBinding = new MultiBinding {
                    Converter = (IMultiValueConverter)FindResource("MediumTypeToTokenIconConverter")
                };
                iconBinding.Bindings.Add(new Binding("MediumType"));
                iconBinding.Bindings.Add(new Binding("PersonalizedMediumType"));
                iconBinding.Bindings.Add(new Binding("TokenIconOutline"));
                image.SetBinding(Image.SourceProperty, iconBinding);
                grid.Children.Add(image);

                var nameLabel = new Label();
                Grid.SetColumn(nameLabel, 2);
                AutomationProperties.SetExcludedWithChildren(nameLabel, true);
                nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(TripExportSelectTokenViewModel.Name)));
                nameLabel.VerticalOptions = LayoutOptions.Center;
                nameLabel.StyleClass = new List<string>(1) { "LabelMediumFontSize" };
                grid.Children.Add(nameLabel);

                contentView.Content = grid;
                return contentView;
            }

            private static RelativeBindingSource FindPageViewModel() {
                return new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TripExportSelectPeriodPageViewModel));
            }

            private static object FindResource(string key) {
                return Application.Current.Resources[key];
            }
        }
    }
}
