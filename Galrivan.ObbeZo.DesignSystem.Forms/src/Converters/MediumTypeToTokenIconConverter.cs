using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Helpers;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Converters;

/// <summary>
/// The icon of a token from its medium type, personalized type and whether it is active (bindings in that order).
/// </summary>
public class MediumTypeToTokenIconConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) =>
        ImageSource.FromFile(TokenHelper.DetermineTokenIcon(values?.ElementAtOrDefault(0) as MediumType?, values?.ElementAtOrDefault(1) as PersonalizedType?, values?.ElementAtOrDefault(2) is true));

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
