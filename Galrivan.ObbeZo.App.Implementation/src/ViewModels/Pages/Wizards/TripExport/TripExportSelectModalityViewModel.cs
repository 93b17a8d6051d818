/*
 * Represents one tick box in the trip export transport filter; a box may stand for several
 * transport types and takes its name and icon from the first of them. Rows start ticked, and
 * Unselected turns the unticked rows into the flat enum list that the export API receives.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using ObservableObject = CommunityToolkit.Mvvm.ComponentModel.ObservableObject;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

public class TripExportSelectModalityViewModel : BaseViewModel
{
    /// <summary>
    /// The name and the icon key both come from the first type only; the icon key is that enum
    /// value's name in lower case.
    /// </summary>
    public string Name => System.Linq.Enumerable.FirstOrDefault(TransportTypes).Convert();

    public string TransportIcon => System.Linq.Enumerable.FirstOrDefault(TransportTypes).ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture);

    public IList<TransportType> TransportTypes { get; }

    private bool _isSelected;

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            SetProperty(ref _isSelected, value);
            // IsDisabled and AccessibilityLabel are computed from IsSelected, so their changes are
            // announced as well.
            OnPropertyChanged(nameof(IsDisabled));
            OnPropertyChanged(nameof(AccessibilityLabel));
        }
    }

    private bool _deselectDisabled;

    public bool DeselectDisabled
    {
        get => _deselectDisabled;
        set 
        { 
            SetProperty(ref _deselectDisabled, value);
            OnPropertyChanged(nameof(IsDisabled));
        }
    }

    /// <summary>
    /// A row is locked only while it is ticked and deselection is blocked; an unticked row stays
    /// editable.
    /// </summary>
    public bool IsDisabled => DeselectDisabled && IsSelected;

    public string AccessibilityLabel => CreateAccessibilityLabel();

    public string AccessibilityLabelNoSelect => Name;

    public TripExportSelectModalityViewModel(IList<TransportType> transportTypes)
    {
        TransportTypes = transportTypes;
        IsSelected = true;
    }

    /// <summary>
    /// The transport types of the options left unticked, as the API names them.
    /// </summary>
    public static List<TransportTypeEnum> Unselected(IEnumerable<TripExportSelectModalityViewModel> options) =>
        options.Where(t => !t.IsSelected).SelectMany(t => t.TransportTypes).Select(tt => (TransportTypeEnum)tt).ToList();

    private string CreateAccessibilityLabel()
    {
        // Uses fixed English templates rather than resources, and the label is rebuilt on every
        // read.
        var accessibilityTemplate = IsSelected
            ? "{0}, checked. Double tap to change the setting"
            : "{0}, unchecked. Double tap to change the setting";

        return string.Format(CultureInfo.CurrentCulture, accessibilityTemplate, Name);
    }
}
