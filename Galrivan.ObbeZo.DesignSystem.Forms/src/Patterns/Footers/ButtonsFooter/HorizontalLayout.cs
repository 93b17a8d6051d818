/*
 * Rearranges the stack built by DefaultLayout into a two-column grid. The primary button is taken
 * out of the Buttons stack and placed in the right column, and a new secondary button from
 * CreateButton goes in the left one. The grid replaces the stack as Content, so DefaultLayout's
 * label is not shown in this layout.
 */
using System.Windows.Input;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Footer with a secondary (flat) button beside the primary button.
/// </summary>
public class HorizontalLayout : DefaultLayout
{
    public static readonly BindableProperty SecondaryFlatButtonTextProperty = BindableProperty.Create(nameof(SecondaryFlatButtonText), typeof(string), typeof(HorizontalLayout));
    public static readonly BindableProperty SecondaryFlatButtonCommandProperty = BindableProperty.Create(nameof(SecondaryFlatButtonCommand), typeof(ICommand), typeof(HorizontalLayout));
    public static readonly BindableProperty SecondaryFlatButtonEnabledProperty = BindableProperty.Create(nameof(SecondaryFlatButtonEnabled), typeof(bool), typeof(HorizontalLayout), true);
    public static readonly BindableProperty SecondaryFlatButtonIsLoadingProperty = BindableProperty.Create(nameof(SecondaryFlatButtonIsLoading), typeof(bool), typeof(HorizontalLayout));
    public static readonly BindableProperty SecondaryFlatButtonStyleProperty = BindableProperty.Create(nameof(SecondaryFlatButtonStyle), typeof(Style), typeof(HorizontalLayout));

    public HorizontalLayout()
    {
        // Index 0 holds the primary button because DefaultLayout's constructor adds it first and
        // runs before this one.
        var primary = Buttons.Children[0];
        // Clearing detaches the primary button so it can move into the grid instead of staying in
        // the old stack; it also drops the label.
        Buttons.Children.Clear();
        var secondary = CreateButton("SecondaryFlat");
        // Column 1 is the right half; the secondary button keeps the default column 0, and the two
        // star columns split the width equally.
        Grid.SetColumn((BindableObject)primary, 1);
        Content = new Grid
        {
            ColumnSpacing = 12,
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star)),
            Children = { secondary, primary }
        };
    }

    public string SecondaryFlatButtonText { get => (string)GetValue(SecondaryFlatButtonTextProperty); set => SetValue(SecondaryFlatButtonTextProperty, value); }
    public ICommand SecondaryFlatButtonCommand { get => (ICommand)GetValue(SecondaryFlatButtonCommandProperty); set => SetValue(SecondaryFlatButtonCommandProperty, value); }
    public bool SecondaryFlatButtonEnabled { get => (bool)GetValue(SecondaryFlatButtonEnabledProperty); set => SetValue(SecondaryFlatButtonEnabledProperty, value); }
    public bool SecondaryFlatButtonIsLoading { get => (bool)GetValue(SecondaryFlatButtonIsLoadingProperty); set => SetValue(SecondaryFlatButtonIsLoadingProperty, value); }
    public Style SecondaryFlatButtonStyle { get => (Style)GetValue(SecondaryFlatButtonStyleProperty); set => SetValue(SecondaryFlatButtonStyleProperty, value); }
}
