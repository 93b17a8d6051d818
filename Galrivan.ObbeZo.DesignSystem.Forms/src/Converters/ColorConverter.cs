using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// Turns a colour code, the key of a colour in the app's resources, into that colour; an unknown code gives null.
/// </summary>
public class ColorConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is string key && Application.Current?.Resources.TryGetValue(key, out var color) == true ? color as Color : null;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
