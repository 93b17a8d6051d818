using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// The colour that stands out on a colour code: dark on the light colours, white on the others.
/// </summary>
public class ColorWithAlternatesConverter : IValueConverter
{
    private static readonly string[] LightColorCodes = { "Yellow", "Silver", "Luminous", "EnergyGreen" };

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        new ColorConverter().Convert(LightColorCodes.Contains(value as string) ? "ObbeZoGrey800" : "ObbeZoWhite", targetType, parameter, culture);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
