using System.Globalization;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// Reads an age discount out as its title followed by the tariff profile's name.
/// </summary>
public class AgeDiscountToAccessibilityLabelConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        $"{AppResources.AgeDiscount_Title} {new LocalizedStringToStringConverter().Convert(value, targetType, parameter, culture)}".Trim();

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
