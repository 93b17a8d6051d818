using CommunityToolkit.Mvvm.ComponentModel;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

/// <summary>
/// One colour in the ColorPicker grid; IsSelected shows the checkmark.
/// </summary>
public partial class ColorSelectionRow : ObservableObject
{
    [ObservableProperty]
    private string _colorCode;

    [ObservableProperty]
    private bool _isSelected;
}
