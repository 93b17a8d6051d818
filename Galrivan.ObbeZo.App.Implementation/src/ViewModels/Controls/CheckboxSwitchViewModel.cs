/*
 * View model for a control shown either as a checkbox or as a switch, holding the checked state
 * and deriving colours, grid columns and screen-reader text from it. A user change goes through
 * the generated ChangeValueCommand or ToggleValueCommand. These may first await
 * ConfirmationDialog, depending on the ConfirmationSettings flags, and only then set IsChecked.
 * Each actual change of IsChecked raises OnCheckedChanged and ValueChangedCommand, and announces
 * the new state. SetInitialValue skips only the announcement, by clearing the shared
 * _screenReaderOnChange flag around its assignment.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public partial class CheckboxSwitchViewModel : ObservableObject
{
    /// <summary>
    ///   Did initial value is read from screenreader?
    /// </summary>
    bool _screenReaderOnChange = true;

    /// <summary>
    /// Receives the requested value (true for turning on) and resolves to whether the change may go
    /// ahead.
    /// </summary>
    public delegate Task<bool> ShowConfirmationDialog(bool onOrOff);

    [ObservableProperty]
    private bool _isEnabled = true;

    [ObservableProperty]
    private bool _showLabel;

    [ObservableProperty]
    private ConfirmationAlertSettings _confirmationSettings;

    /// <summary>
    /// A change here refreshes the colours and the spoken label, and runs OnIsCheckedChanged below
    /// once the generated setter has stored a different value.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(
        nameof(BoxBackgroundColor),
        nameof(BorderColor),
        nameof(AccessibilityLabel)
    )]
    private bool _isChecked;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(BoxBackgroundColor), nameof(BorderColor))]
    private bool _hasValidationError;

    /// <summary>
    /// Swaps the grid columns of control and label (0 and 1) and flips the control's horizontal
    /// alignment with them.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(
        nameof(ControlColumn),
        nameof(LabelColumn),
        nameof(ControlHorizontalOptions)
    )]
    private bool _labelLeft;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowCheckbox), nameof(AccessibilityLabel))]
    private CheckboxVariant _variant;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AccessibilityLabel))]
    private string _labelText = "";

    public IRelayCommand<bool> ValueChangedCommand { get; set; }

    public object Metadata { get; set; }

    public bool ShowCheckbox => Variant == CheckboxVariant.Checkbox;

    public int ControlColumn => LabelLeft ? 1 : 0;

    public int LabelColumn => !LabelLeft ? 1 : 0;

    /// <summary>
    /// Carries the new value and the current Variant, and also fires for changes made through
    /// SetInitialValue.
    /// </summary>
    public event EventHandler<(bool, CheckboxVariant)> OnCheckedChanged;

    /// <summary>
    ///   Asks the page to do something when the user changes the checkbox (or switch).
    /// </summary>
    /// <returns>True if the user agreed to the action</returns>
    public ShowConfirmationDialog ConfirmationDialog { get; set; }

    private string AccessibleCheckboxState =>
        IsChecked
            ? AppResources.Checkbox_AccessibilityChecked
            : AppResources.Checkbox_AccessibilityUnchecked;

    private string AccessibleSwitchState =>
        IsChecked ? AppResources.Accessibility_TurnedOn : AppResources.Accessibility_TurnedOff;

    private string AccessibleState => Variant == CheckboxVariant.Switch ? AccessibleSwitchState : AccessibleCheckboxState;

    /// <summary>
    /// Variant is interpolated by its enum name, so the spoken text ends with "Checkbox" or
    /// "Switch" followed by the double-tap instruction.
    /// </summary>
    public string AccessibilityLabel => $"{AccessibilityLabelWithoutInstruction} {Variant}, {AppResources.Accessibility_DoubleTapToChange}";
    public string AccessibilityLabelWithoutInstruction => LabelText + ": " + AccessibleState + ".";

    public Microsoft.Maui.Controls.LayoutOptions ControlHorizontalOptions => LabelLeft
        ? Microsoft.Maui.Controls.LayoutOptions.End
        : Microsoft.Maui.Controls.LayoutOptions.Start;

    /// <summary>
    /// A validation error outranks the checked state: with an error the box stays transparent even
    /// when checked.
    /// </summary>
    public string BoxBackgroundColor =>
        HasValidationError
        ? "ObbeZoTransparent000"
        : IsChecked
            ? "ObbeZoBlue500"
            : "ObbeZoTransparent000";

    /// <summary>
    /// With an error the border is red, when checked it is blue, and otherwise grey; ThemeValue
    /// picks one of its two colour names through DisplayValue.
    /// </summary>
    public string BorderColor =>
        HasValidationError
        ? new ThemeValue<string>("ObbeZoRed500", "ObbeZoRed400").DisplayValue
        : IsChecked
            ? "ObbeZoBlue500"
            : new ThemeValue<string>("ObbeZoGreyBlue400", "ObbeZoGrey500").DisplayValue;

    /// <summary>
    /// Sets the state without a spoken announcement, while OnCheckedChanged and ValueChangedCommand
    /// still fire.
    /// </summary>
    public void SetInitialValue(bool value)
    {
        // Workaround the fact that this causes the device to read out the label before the current state
        // (screen reader issues)
        _screenReaderOnChange = false;
        IsChecked = value;
        _screenReaderOnChange = true;
    }

    [RelayCommand]
    private async Task ChangeValue(bool value)
    {
        // For example, with only WhenTurningOn set, turning on shows the dialog and turning off
        // skips it. ConfirmationDialog is called without a null check, so it has to be assigned
        // whenever a flag matches.
        if (
            (value && ConfirmationSettings.HasFlag(ConfirmationAlertSettings.WhenTurningOn))
            || (!value && ConfirmationSettings.HasFlag(ConfirmationAlertSettings.WhenTurningOff))
        )
        {
            if (!await ConfirmationDialog(value))
            {
                // A declined dialog leaves IsChecked untouched, so no events fire and nothing is
                // announced.
                return;
            }
        }

        IsChecked = value;
    }

    [RelayCommand]
    private async Task ToggleValue()
    {
        // Toggling goes through ChangeValue, so the same confirmation rules apply.
        await ChangeValue(!IsChecked);
    }

    partial void OnIsCheckedChanged(bool oldValue, bool newValue)
    {
        // Listeners are notified before the announcement check, so they run even when the
        // announcement is suppressed.
        OnCheckedChanged?.Invoke(this, (newValue, Variant));
        ValueChangedCommand?.Execute(newValue);

        if (!_screenReaderOnChange)
        {
            return;
        }

        ObbeZoSemanticScreenReader.AnnounceWithDelay(AccessibilityLabelWithoutInstruction);
    }
}
