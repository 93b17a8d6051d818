using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// Money to its value in euros for a number entry, and the typed euros back to Money.
/// </summary>
public class MoneyToValueConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is Money money ? money.AmountInEuros : 0m;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value is decimal euros ? Money.FromEuro(euros) : Money.Zero;
}
