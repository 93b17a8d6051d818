/*
 * Whether a setting is shown as a checkbox or as a switch.
 */
namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public enum CheckboxVariant
{
    Checkbox,
    Switch
}
