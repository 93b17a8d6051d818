/*
 * Picks the ControlTemplate for a footer's message from a FooterMessage value, using templates
 * assigned from XAML. ConvertBack always throws, so the converter suits only one-way bindings.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

public class MessageSelector : IValueConverter
{
    public ControlTemplate SafeDataProcessingMessage { get; set; }
    public ControlTemplate WaitMessage { get; set; }
    public ControlTemplate LoginMessage { get; set; }
    public ControlTemplate PageIndicator { get; set; }

    public ControlTemplate Custom { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is FooterMessage footerMessage)
        {
            // None maps to null instead of a template. Any input that is not a FooterMessage, null
            // included, throws NotSupportedException, as do unlisted enum values.
            return footerMessage switch
            {
                FooterMessage.None => null,
                FooterMessage.SafeDataProcessingMessage => SafeDataProcessingMessage,
                FooterMessage.WaitMessage => WaitMessage,
                FooterMessage.LoginMessage => LoginMessage,
                FooterMessage.PageIndicator => PageIndicator,
                FooterMessage.Custom => Custom,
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
