using System.Collections.Generic;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class PaymentSummaryViewGroup : NamedGroup<PaymentSummaryViewModel>
{
    public PaymentSummaryViewGroup(string name, IEnumerable<PaymentSummaryViewModel> groupedItems) : base(name, groupedItems)
    {

    }

    /// <summary>
    /// Rewraps a generic group as a payment group, copying its name and items into a new list.
    /// </summary>
    public static PaymentSummaryViewGroup Convert(NamedGroup<PaymentSummaryViewModel> namedGroup)
    {
        return new PaymentSummaryViewGroup(namedGroup.Name, namedGroup);
    }
}
