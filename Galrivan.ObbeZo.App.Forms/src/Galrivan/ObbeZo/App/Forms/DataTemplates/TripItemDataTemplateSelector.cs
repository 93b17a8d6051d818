/*
 * Chooses the supplement template for trip summaries flagged as supplements. Any other item gets
 * the normal trip template, including null and items of a different type.
 */
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Forms.DataTemplates;

public class TripItemDataTemplateSelector : DataTemplateSelector
{
    public DataTemplate TripItemTemplate { get; set; }
    public DataTemplate TripSupplementItemTemplate { get; set; }
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        return (item as TripSummaryViewModel)?.IsSupplement == true ? TripSupplementItemTemplate : TripItemTemplate;
    }
}
