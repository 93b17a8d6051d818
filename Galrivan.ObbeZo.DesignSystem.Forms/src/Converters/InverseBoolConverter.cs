/*
 * Negates a bool in both directions; any value that is not true, null or a non-bool included,
 * gives true.
 */
using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

public class InverseBoolConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is not true;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value is not true;
}
