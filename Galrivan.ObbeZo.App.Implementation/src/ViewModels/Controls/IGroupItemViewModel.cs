/*
 * An item in a grouped list that knows whether it is first and holds its group header text.
 */
namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
public interface IGroupItemViewModel
{
    public bool IsFirst {get;set;}
    public string GroupHeaderText {get;set;}
}
