using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// The flag icon of a language, named after its two-letter code (flag_nl.png, flag_en.png).
/// </summary>
public class CultureToLanguageFlagConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is CultureInfo language ? $"flag_{language.TwoLetterISOLanguageName}.png" : null;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
