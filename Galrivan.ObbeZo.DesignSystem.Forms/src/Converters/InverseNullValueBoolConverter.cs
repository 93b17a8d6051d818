using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// True when the value holds nothing; the opposite of NullValueBoolConverter.
/// </summary>
public class InverseNullValueBoolConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        new NullValueBoolConverter().Convert(value, targetType, parameter, culture) is false;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
