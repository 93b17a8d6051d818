/*
 * Turns a FooterButtonLayout into one of five ControlTemplates set from XAML. Two layouts reuse
 * another's template: PrimaryButtonOnly gets DefaultLayout, and Vertical gets
 * VerticalWithTwoSecondaryStyledButtons, so there is no Vertical property.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

public class ButtonLayoutSelector : IValueConverter
{
    public ControlTemplate Empty { get; set; }
    public ControlTemplate DefaultLayout { get; set; }
    public ControlTemplate HorizontalLayout { get; set; }
    public ControlTemplate Custom { get; set; }
    public ControlTemplate VerticalWithTwoSecondaryStyledButtons { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any input that is not a FooterButtonLayout, null included, throws NotSupportedException
        // instead of falling back to a template. So does any enum value outside the listed cases.
        if (value is FooterButtonLayout footerButtonLayout)
        {
            return footerButtonLayout switch
            {
                FooterButtonLayout.Empty => Empty,
                FooterButtonLayout.PrimaryButtonOnly => DefaultLayout, // same as DefaultLayout
                FooterButtonLayout.Horizontal => HorizontalLayout,
                FooterButtonLayout.Vertical => VerticalWithTwoSecondaryStyledButtons, // the primary and its secondary buttons
                FooterButtonLayout.VerticalWithTwoSecondaryStyledButtons => VerticalWithTwoSecondaryStyledButtons,
                FooterButtonLayout.Custom => Custom,
                _ => throw new NotSupportedException()
            };
        }

        throw new NotSupportedException();
    }

    /// <summary>
    /// Always throws, so only source-to-target bindings can use this converter.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
