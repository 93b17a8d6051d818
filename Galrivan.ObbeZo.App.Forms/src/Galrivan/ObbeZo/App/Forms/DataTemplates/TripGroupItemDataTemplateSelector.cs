/*
 * Picks the header template for a trip group flagged as the list header. Every other item gets the
 * group template, including null and items of another type.
 */
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Forms.DataTemplates;

public class TripGroupItemDataTemplateSelector : DataTemplateSelector
{
    public DataTemplate TripGroupItemTemplate { get; set; }
    public DataTemplate ListHeaderItemTemplate { get; set; }
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        return (item as TripSummaryViewGroup)?.IsListHeader == true ? ListHeaderItemTemplate : TripGroupItemTemplate;
    }
}
