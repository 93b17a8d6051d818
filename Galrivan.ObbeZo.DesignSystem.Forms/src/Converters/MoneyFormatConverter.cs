using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// Shows an amount, Money or euros as a decimal, as euro text; the parameter picks the cent format
/// (WithAbsolutValue: euros without their sign, with cents).
/// </summary>
public class MoneyFormatConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var centFormat = parameter is CentFormat format ? format : CentFormat.IncludeCents;
        return value switch
        {
            Money money => money.Format(centFormat).ToString(),
            decimal euros when centFormat == CentFormat.WithAbsolutValue => Money.FromEuro(Math.Abs(euros)).Format(CentFormat.IncludeCents).ToString(),
            decimal euros => Money.FromEuro(euros).Format(centFormat).ToString(),
            _ => null
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
