using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// A PersonalizedType to the radio-button value that names it, and back.
/// </summary>
public class PersonalizedTypeToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.ToString();

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        Enum.TryParse<PersonalizedType>(value as string, out var personalizedType) ? personalizedType : null;
}
