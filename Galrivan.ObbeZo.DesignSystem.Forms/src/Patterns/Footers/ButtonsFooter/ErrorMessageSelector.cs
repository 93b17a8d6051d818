/*
 * Maps a FooterErrorLayout to the matching ControlTemplate set from XAML: the card error message,
 * the no-card error message, or a custom one.
 */
using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

public class ErrorMessageSelector : IValueConverter
{
    public ControlTemplate ErrorMessageNoCard { get; set; }
    public ControlTemplate ErrorMessageCard { get; set; }
    public ControlTemplate Custom { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null, other types and unlisted enum values all throw NotSupportedException. ConvertBack
        // throws too, so bindings must be one-way.
        if (value is FooterErrorLayout footerErrorLayout)
        {
            return footerErrorLayout switch
            {
                FooterErrorLayout.NoCardView => ErrorMessageNoCard,
                FooterErrorLayout.CardView => ErrorMessageCard,
                FooterErrorLayout.Custom => Custom,
                _ => throw new NotSupportedException()
            };
        }

        throw new NotSupportedException();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
