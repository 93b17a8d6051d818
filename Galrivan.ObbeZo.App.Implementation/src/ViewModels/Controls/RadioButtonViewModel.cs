namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// One option of a radio button group: the value it stands for, its label and image, and whether
/// it is the chosen one.
/// </summary>
public class RadioButtonViewModel : BaseViewModel
{
    private bool _isSelected;

    public string Value { get; set; }

    public string LabelText { get; set; }

    public string LabelAccessibilityText { get; set; }

    public string ImageSource { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }
}
