/*
 * Carries a radio button's value and whether it is now selected.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public class RadioButtonCheckedChangedEventModel
{
    public string? Value { get; set; }

    public bool IsSelected { get; set; }
}
