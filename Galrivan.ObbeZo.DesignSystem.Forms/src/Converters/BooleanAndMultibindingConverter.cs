using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// True only when every bound value is true.
/// </summary>
public class BooleanAndMultibindingConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) => values != null && values.All(value => value is true);

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
