/*
 * Converts a state name to one of eight settable templates. Matching is exact and case-sensitive,
 * and a null, non-string or unknown value falls to EmptyTemplate. A template property left unset
 * makes its state yield null. ConvertBack throws, so only one-way bindings can use it.
 */
using System.Globalization;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCardMessages;

/// <summary>
/// Maps the card's custom state name (PaymentCardCustomState as text, empty for none) to the
/// message template; states without a message get EmptyTemplate.
/// </summary>
public class PaymentCardMessageTemplateSelector : IValueConverter
{
    public ControlTemplate BlockedStateTemplate { get; set; }
    public ControlTemplate BlockedTermExpiredStateTemplate { get; set; }
    public ControlTemplate BalanceTooLowStateTemplate { get; set; }
    public ControlTemplate HighlightedTripTemplate { get; set; }
    public ControlTemplate WaitingForDebtSettlementTemplate { get; set; }
    public ControlTemplate DebtSettledRecentlyTemplate { get; set; }
    public ControlTemplate RetiredStateTemplate { get; set; }
    public ControlTemplate EmptyTemplate { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A non-string value becomes null through "as" and lands in the discard arm. For example,
        // "HighlightTrip" returns HighlightedTripTemplate, while "highlighttrip" returns
        // EmptyTemplate.
        return value as string switch
        {
            "Blocked" => BlockedStateTemplate,
            "BlockedTermExpired" => BlockedTermExpiredStateTemplate,
            "BalanceTooLow" => BalanceTooLowStateTemplate,
            "HighlightTrip" => HighlightedTripTemplate,
            "WaitingForDebtSettlement" => WaitingForDebtSettlementTemplate,
            "DebtSettledRecently" => DebtSettledRecentlyTemplate,
            "Retired" => RetiredStateTemplate,
            _ => EmptyTemplate
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
