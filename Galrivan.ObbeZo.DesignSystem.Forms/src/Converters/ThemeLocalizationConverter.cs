using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// The display name of a theme choice in the user's language.
/// </summary>
public class ThemeLocalizationConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is AppThemeOptions theme ? theme.ToDisplayString() : null;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
