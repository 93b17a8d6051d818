/*
 * Builds the visual tree for one token row in code rather than XAML. The row is a two-column grid.
 * The left column holds a themed 32×32 icon whose image source comes from three bound properties
 * passed through a converter. The right column holds a name label that truncates at the tail.
 * Resources are looked up through FindResource, which reads parentValues, so that array must be
 * set before LoadDataTemplate runs.
 */
using System.Collections.Generic;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport
{
    public partial class TripExportSelectTripsPage : BaseContentPage
    {
        private sealed partial class TokenItemTemplate
        {
            /// <summary>
            /// Resource scopes, searched in array order; entries that are not VisualElements are
            /// skipped.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnSpacing = 8d,
                    RowSpacing = 0d
                };
                // The Auto column shrinks to the 32-unit icon and the Star column takes the
                // remaining width, so long names truncate rather than push the icon.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var icon = new ObbeZoImage
                {
                    WidthRequest = 32d,
                    HeightRequest = 32d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(icon, 0);
                // Light theme uses ObbeZoBlue700 and dark theme uses ObbeZoWhite.
                icon.SetAppThemeColor(
                    ObbeZoImage.ColorProperty,
                    (Color)FindResource("ObbeZoBlue700"),
                    (Color)FindResource("ObbeZoWhite"));
                // Hidden from screen readers so only the name label is announced.
                AutomationProperties.SetIsInAccessibleTree(icon, false);

                var iconSource = new MultiBinding
                {
                    Converter = (IMultiValueConverter)FindResource("MediumTypeToTokenIconConverter")
                };
                // The converter receives values in the order these bindings are added: MediumType,
                // PersonalizedMediumType, TokenIconOutline.
                iconSource.Bindings.Add(new Binding("MediumType"));
                iconSource.Bindings.Add(new Binding("PersonalizedMediumType"));
                iconSource.Bindings.Add(new Binding("TokenIconOutline"));
                icon.SetBinding(Image.SourceProperty, iconSource);
                grid.Children.Add(icon);

                var nameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                    StyleClass = new List<string> { "LabelMediumFontSize" }
                };
                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                grid.Children.Add(nameLabel);

                return grid;
            }

            private object FindResource(string key)
            {
                // The first element whose own Resources holds the key wins, so earlier entries
                // shadow later ones.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                // Falls back to the application-wide dictionary when no parent element defines the
                // key.
                return Application.Current.Resources[key];
            }
        }
    }
}
