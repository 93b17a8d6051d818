using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

/// <summary>
/// Checkbox with optional label, shown either as a checkbox or as a toggle.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public partial class ObbeZoCheckboxSwitch : ContentView
{
    /// <summary>
    /// Captured once from the first binding context; later context changes are ignored, so this
    /// stays the model the control reports to.
    /// </summary>
    private CheckboxSwitchViewModel? _viewModel;
    /// <summary>
    /// Guard flags, one per variant: while true, CheckChanged or Toggled events are treated as
    /// self-caused and not sent to the command.
    /// </summary>
    private bool _allowManualCheckboxChange;
    private bool _allowManualToggleChange;
    private const int ManualToggleDelay = 100;

    public ObbeZoCheckboxSwitch()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Only do our setup once, as some interaction later on will
        // change and override the bindingcontext, resulting in
        // undefined behaviour
        if (_viewModel is not null) return;
        
        _viewModel = (CheckboxSwitchViewModel) BindingContext;
        _viewModel.OnCheckedChanged += (_, e) =>
        {
            // Raising the guard before setting the control keeps a model-driven change from being
            // echoed back into ChangeValueCommand.
            SetAllowManualToggle(true);
            SetChecked(e.Item1);
            SetAllowManualToggle(false);
        };
        InternalCheckBox.CheckChanged += (_, _) => HandleManualToggle();
        InternalSwitch.Toggled += (_, _) => HandleManualToggle();
    }

    private bool AllowManualToggle()
    {
        if (_viewModel!.Variant == CheckboxVariant.Checkbox) return _allowManualCheckboxChange;
        return _allowManualToggleChange;
    }

    private void SetAllowManualToggle(bool value)
    {
        if (_viewModel!.Variant == CheckboxVariant.Checkbox) _allowManualCheckboxChange = value;
        if (_viewModel!.Variant == CheckboxVariant.Switch) _allowManualToggleChange = value;
    }

    private bool IsChecked()
    {
        if (_viewModel!.Variant == CheckboxVariant.Checkbox) return InternalCheckBox.IsChecked;
        return InternalSwitch.IsToggled;
    }

    private void SetChecked(bool value)
    {
        if (_viewModel!.Variant == CheckboxVariant.Checkbox) InternalCheckBox.IsChecked = value;
        if (_viewModel!.Variant == CheckboxVariant.Switch) InternalSwitch.IsToggled = value;
    }
    
    private void HandleManualToggle()
    {
        if (AllowManualToggle()) return;
        var value = IsChecked();
        // A control already matching the model needs no command, which also ends any echo loop.
        if (value == _viewModel!.IsChecked) return;
        
        // The control is reverted to the model's state under the guard; it only shows the new
        // value once the model confirms it through OnCheckedChanged.
        SetAllowManualToggle(true);
        SetChecked(!value);

        _ = Task.Run(async () =>
        {
            // Wait in between events, at least our commands have time to execute now
            await Task.Delay(ManualToggleDelay);
            
            // The toggle/checkbox events run on a secondary thread and commands do not, switch
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // The guard is lowered before the command runs, so the confirming OnCheckedChanged
                // can set the control; the guard itself is raised and lowered around that change.
                SetAllowManualToggle(false);
                await _viewModel!.ChangeValueCommand.ExecuteAsync(value);
            });
        });
    }

    private void TapGestureRecognizer_OnTapped(object sender, TappedEventArgs e)
    {
        // A tap anywhere on the row asks for the opposite of the model's value, not the control's.
        _viewModel!.ChangeValueCommand.Execute(!_viewModel.IsChecked);
    }
}
