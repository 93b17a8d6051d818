using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// The text of a localized name (a tariff profile's or a list of LocalizedString) in the current
/// language, else the first one given.
/// </summary>
public class LocalizedStringToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var names = value is TariffProfileDefinition tariffProfile ? tariffProfile.Name : value as IEnumerable<LocalizedString>;
        var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        return (names?.FirstOrDefault(name => string.Equals(name.Language, language, StringComparison.OrdinalIgnoreCase)) ?? names?.FirstOrDefault())?.Text;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
