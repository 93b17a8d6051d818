/*
 * Builds the template for a footer that shows two loading buttons side by side, with the secondary
 * button on the left and the primary on the right. Each button's text, icon, icon position,
 * command and visibility are bound by property name to properties of the footer instance itself.
 */
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

/// <summary>
///    Represents a sticky buttons footer.
/// </summary>
public partial class StickyButtonsFooter : ContentView
{
    private DataTemplate CreateButtonsTemplate()
    {
        // The factory runs each time the template is inflated, so every use gets its own grid and
        // buttons.
        return new DataTemplate(() =>
        {
            // Two star columns split the width equally, with 12 units of spacing between the
            // buttons.
            var grid = new Grid
            {
                ColumnSpacing = 12.0,
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star))
            };

            var secondaryButton = new ObbeZoLoadingButton();
            Grid.SetColumn(secondaryButton, 0);
            // Only the secondary button sets a variant, so the primary button keeps the button's
            // default variant.
            secondaryButton.SetValue(ObbeZoLoadingButton.VariantProperty, ButtonVariant.Secondary);
            // The binding source is the footer, not the BindingContext, and the path is a plain
            // string, so renaming a footer property breaks this binding without a compile error.
            secondaryButton.SetBinding(ObbeZoLoadingButton.TextProperty, new Binding("SecondaryButtonText", source: this));
            secondaryButton.SetBinding(ObbeZoLoadingButton.IconSourceProperty, new Binding("SecondaryButtonIconSource", source: this));
            secondaryButton.SetBinding(ObbeZoLoadingButton.IconLocationProperty, new Binding("SecondaryButtonIconLocation", source: this));
            secondaryButton.SetBinding(ObbeZoLoadingButton.CommandProperty, new Binding("SecondaryButtonCommand", source: this));
            secondaryButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("SecondaryButtonIsVisible", source: this));
            grid.Children.Add(secondaryButton);

            var primaryButton = new ObbeZoLoadingButton();
            Grid.SetColumn(primaryButton, 1);
            primaryButton.SetBinding(ObbeZoLoadingButton.TextProperty, new Binding("PrimaryButtonText", source: this));
            primaryButton.SetBinding(ObbeZoLoadingButton.IconSourceProperty, new Binding("PrimaryButtonIconSource", source: this));
            primaryButton.SetBinding(ObbeZoLoadingButton.IconLocationProperty, new Binding("PrimaryButtonIconLocation", source: this));
            primaryButton.SetBinding(ObbeZoLoadingButton.CommandProperty, new Binding("PrimaryButtonCommand", source: this));
            primaryButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("PrimaryButtonIsVisible", source: this));
            grid.Children.Add(primaryButton);

            return grid;
        });
    }
}
