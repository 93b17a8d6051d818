using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// Packs a radio button's value and selection into the parameter of its checked-changed command.
/// </summary>
public class RadioButtonCheckedChangedCommandConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) =>
        new RadioButtonCheckedChangedEventModel { Value = values?.ElementAtOrDefault(0) as string, IsSelected = values?.ElementAtOrDefault(1) is true };

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
