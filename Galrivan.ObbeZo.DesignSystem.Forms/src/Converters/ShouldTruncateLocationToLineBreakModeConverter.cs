using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// A location to truncate ends in an ellipsis; otherwise it wraps.
/// </summary>
public class ShouldTruncateLocationToLineBreakModeConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is true ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
