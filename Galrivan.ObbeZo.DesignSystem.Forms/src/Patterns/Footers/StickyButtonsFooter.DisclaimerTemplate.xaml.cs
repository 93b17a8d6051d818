/*
 * Builds a footer disclaimer row: a centered horizontal stack with a small lock icon followed by
 * localized disclaimer text, with colors and text style taken from application-level resources.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers
{
    public partial class StickyButtonsFooter
    {
        private sealed partial class cl
        {
            /// <summary>
            /// Each call creates new views, so separate callers never share an instance.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rootContainer = new HorizontalStackLayout
                {
                    HorizontalOptions = LayoutOptions.Center
                };

                var lockImage = new ObbeZoImage
                {
                    Source = ImageSource.FromFile("lock_fill.png")
                };
                // Light theme uses grey-blue and dark theme uses grey; both lookups run
                // immediately, so the keys must resolve when this runs.
                lockImage.SetAppThemeColor(
                    ObbeZoImage.ColorProperty,
                    (Color)FindResource("ObbeZoGreyBlue500"),
                    (Color)FindResource("ObbeZoGrey400"));
                lockImage.HeightRequest = 20;
                lockImage.WidthRequest = 20;
                lockImage.Margin = new Thickness(0, 0, 8, 0);
                // The icon is decorative and hidden from screen readers, so only the label text is
                // announced.
                AutomationProperties.SetIsInAccessibleTree(lockImage, false);
                rootContainer.Children.Add(lockImage);

                var disclaimerLabel = new Label
                {
                    Style = (Style)FindResource("DisclaimerStyle"),
                    Text = AppResources.PaymentPage_Disclaimer,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0)
                };
                rootContainer.Children.Add(disclaimerLabel);

                return rootContainer;
            }

            private static object FindResource(string key)
            {
                // Reads only the application's resource dictionary, and needs Application.Current
                // to be set.
                return Application.Current.Resources[key];
            }
        }
    }
}
