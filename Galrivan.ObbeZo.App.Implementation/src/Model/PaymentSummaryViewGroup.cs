using System.Collections.Generic;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class PaymentSummaryViewGroup : NamedGroup<PaymentSummaryViewModel>
{
    public PaymentSummaryViewGroup(string name, IEnumerable<PaymentSummaryViewModel> groupedItems) : base(name, groupedItems)
    {
        for (var i = 0; i < Count; i++)
        {
            this[i].IsFirst = i == 0;
            this[i].GroupHeaderText = Name;
        }
    }

    /// <summary>
    /// A payment added to the group later (a next batch continuing this date) never heads it.
    /// </summary>
    public new void Add(PaymentSummaryViewModel payment)
    {
        payment.IsFirst = Count == 0;
        payment.GroupHeaderText = Name;
        base.Add(payment);
    }

    /// <summary>
    /// Rewraps a generic group as a payment group, copying its name and items into a new list.
    /// </summary>
    public static PaymentSummaryViewGroup Convert(NamedGroup<PaymentSummaryViewModel> namedGroup)
    {
        return new PaymentSummaryViewGroup(namedGroup.Name, namedGroup);
    }
}
