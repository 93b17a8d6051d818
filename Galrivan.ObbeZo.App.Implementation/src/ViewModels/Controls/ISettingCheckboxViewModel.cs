/*
 * A setting with an id and a description, whose Enabled state can be changed.
 */
namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public interface ISettingCheckboxViewModel
{
    Guid Id { get; }
    string Description { get; }
    bool Enabled { get; set; }
}
