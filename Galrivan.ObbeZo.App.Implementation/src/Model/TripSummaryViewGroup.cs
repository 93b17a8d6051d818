/*
 * A NamedGroup of trip summaries with an IsListHeader flag. Convert builds a new group from an
 * existing group's name and items, which pass through the NamedGroup constructor again.
 */
using System.Collections.Generic;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class TripSummaryViewGroup : NamedGroup<TripSummaryViewModel>
{
    public bool IsListHeader { get; set; }

    public TripSummaryViewGroup(string name, IEnumerable<TripSummaryViewModel> groupedItems) : base(name,
        groupedItems)
    {

    }

    public static TripSummaryViewGroup Convert(NamedGroup<TripSummaryViewModel> namedGroup)
    {
        return new TripSummaryViewGroup(namedGroup.Name, namedGroup);
    }
}
