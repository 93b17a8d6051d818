using System.Globalization;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// The display name of a payment method brand: its text in the app's resources, else the brand as given.
/// </summary>
public class TransactionPaymentMethodBrandConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is string brand && brand.Length > 0 ? AppResources.ResourceManager.GetString(brand, AppResources.Culture) ?? brand : value;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
