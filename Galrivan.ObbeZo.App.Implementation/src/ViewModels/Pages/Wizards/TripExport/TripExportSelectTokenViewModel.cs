/*
 * Wraps a token summary as a selectable card row for the export filter. It starts selected and
 * reports IsDisabled when the page blocks deselecting it. It builds two spoken labels from the
 * card's name and card-type text.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

public class TripExportSelectTokenViewModel : TokenViewModelBase
{
    private bool _isSelected;
    private bool _deselectDisabled;

    /// <summary>
    /// IsDisabled and AccessibilityLabel are computed from this flag, so their changes are raised
    /// here too.
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            SetProperty(ref _isSelected, value);
            OnPropertyChanged(nameof(IsDisabled));
            OnPropertyChanged(nameof(AccessibilityLabel));
        }
    }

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
    /// True only for a selected card while deselection is blocked, which the page sets when this is
    /// the last selected card.
    /// </summary>
    public bool IsDisabled => DeselectDisabled && IsSelected;

    public string AccessibilityLabel => CreateAccessibilityLabel();
    public string AccessibilityLabelNoSelect => CreateAccessibilityLabelNoSelect();

    public TripExportSelectTokenViewModel(TokenSummaryWithXtat token) : base(token)
    {
        this.IsSelected = true;
    }

    /// <summary>
    /// The resource is chosen by selection state, then filled with the name and the card-type text.
    /// </summary>
    private string CreateAccessibilityLabel()
    {
        var cardTypeText = TokenHelper.DetermineMediumTypeText(MediumType, PersonalizedMediumType, true);

        var stateText = IsSelected
            ? AppResources.NotificationSettingsPage_Accessibility_NotificationTokenSetting_On
            : AppResources.NotificationSettingsPage_Accessibility_NotificationTokenSetting_Off;

        return string.Format(CultureInfo.CurrentCulture, stateText, Name, cardTypeText);
    }

    /// <summary>
    /// Uses the same arguments with a fixed resource, so the text does not change with selection.
    /// </summary>
    private string CreateAccessibilityLabelNoSelect()
    {
        var cardTypeText = TokenHelper.DetermineMediumTypeText(MediumType, PersonalizedMediumType, true);

        var stateText = AppResources.TripExportSelectTripsPage_CardFilterCard_AccessibilityLabel;

        return string.Format(CultureInfo.CurrentCulture, stateText, Name, cardTypeText);
    }
}
