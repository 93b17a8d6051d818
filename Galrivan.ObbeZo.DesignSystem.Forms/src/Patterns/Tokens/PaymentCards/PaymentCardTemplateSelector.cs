using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCards;

/// <summary>
/// Picks the card template from the card's layout state, its custom state name and whether the
/// card animates: loading, error and empty states first, then an unbinding card, else the card
/// itself (animated or not).
/// </summary>
public class PaymentCardTemplateSelector : IMultiValueConverter
{
    public ControlTemplate Default { get; set; }
    public ControlTemplate DefaultWithAnimation { get; set; }
    public ControlTemplate Loading { get; set; }
    public ControlTemplate Unbinding { get; set; }
    public ControlTemplate Empty { get; set; }
    public ControlTemplate Error { get; set; }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        var state = values.Length > 0 && values[0] is LayoutState layoutState ? layoutState : LayoutState.None;
        var customState = values.Length > 1 ? values[1] as string : null;
        var animated = values.Length > 2 && values[2] is true;

        return state switch
        {
            LayoutState.Loading => Loading,
            LayoutState.Error => Error,
            LayoutState.Empty => Empty,
            _ when customState == "Unbinding" => Unbinding,
            _ => animated ? DefaultWithAnimation : Default
        };
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
