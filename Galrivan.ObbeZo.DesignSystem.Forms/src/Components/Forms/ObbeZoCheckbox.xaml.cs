/*
 * A checkbox view that keeps its checked, disabled, label, validation and command values in
 * bindable properties. From `IsChecked` and `HasValidationError` it derives the box and border
 * colour keys and a spoken label. Its `OnPropertyChanged` override re-raises those derived
 * properties whenever either input changes. Tapping the label flips `IsChecked`, and a check
 * change on the named `Checkbox` element announces the label, then raises `CheckedChanged`.
 */
using Microsoft.Maui.Controls.Shapes;
using Galrivan.ObbeZo.App.Content;
using InputKit.Shared.Controls;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using System.Windows.Input;
using BindableProperty = Microsoft.Maui.Controls.BindableProperty;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public partial class ObbeZoCheckbox : ContentView
{
    public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked),
        typeof(bool),
        typeof(ObbeZoCheckbox));

    public static readonly BindableProperty IsDisabledProperty = BindableProperty.Create(nameof(IsDisabled),
        typeof(bool),
        typeof(ObbeZoCheckbox));

    public static readonly BindableProperty AccessibilityLabelProperty = BindableProperty.Create(
        nameof(AccessibilityLabel),
        typeof(string),
        typeof(ObbeZoCheckbox));

    public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText),
        typeof(string),
        typeof(ObbeZoCheckbox));
    
    public static readonly BindableProperty HasValidationErrorProperty = BindableProperty.Create(
        nameof(HasValidationError),
        typeof(bool),
        typeof(ObbeZoCheckbox));

    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
        typeof(ICommand),
        typeof(ObbeZoCheckbox));

    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
        nameof(CommandParameter),
        typeof(object),
        typeof(ObbeZoCheckbox));

    public bool IsChecked
    {
        get => (bool)GetValue(IsCheckedProperty);
        set => SetValue(IsCheckedProperty, value);
    }

    public bool IsDisabled
    {
        get => (bool)GetValue(IsDisabledProperty);
        set => SetValue(IsDisabledProperty, value);
    }

    /// <summary>
    /// The getter appends the checked or unchecked resource text to the stored label after ", ", so
    /// the spoken text follows the current state. A null stored label still yields ", " plus the
    /// state text, because C# concatenation treats null as empty.
    /// </summary>
    public string AccessibilityLabel
    {
        get => (string)GetValue(AccessibilityLabelProperty) + ", " +
               (IsChecked ? AppResources.Checkbox_AccessibilityChecked : AppResources.Checkbox_AccessibilityUnchecked);
        set => SetValue(AccessibilityLabelProperty, value);
    }

    public string LabelText
    {
        get => (string)GetValue(LabelTextProperty);
        set => SetValue(LabelTextProperty, value);
    }

    public bool HasValidationError
    {
        get => (bool)GetValue(HasValidationErrorProperty);
        set => SetValue(HasValidationErrorProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// The property returns a colour resource key rather than a colour. A validation error wins
    /// over the checked state, so a checked box with an error gets the transparent key.
    /// </summary>
    public string BoxBackgroundColor
    {
        get
        {
            if (HasValidationError)
            {
                return "ObbeZoTransparent000";
            }

            return IsChecked ? "ObbeZoBlue500" : "ObbeZoTransparent000";
        }
    }

    /// <summary>
    /// An error takes precedence here too. Otherwise a checked box returns the blue key, and an
    /// unchecked one returns the `DisplayValue` of a `ThemeValue` built from two grey keys.
    /// </summary>
    public string BorderColor
    {
        get
        {
            if (HasValidationError)
            {
                return new ThemeValue<string>("ObbeZoRed500", "ObbeZoRed400").DisplayValue;
            }

            return IsChecked ? "ObbeZoBlue500" : new ThemeValue<string>("ObbeZoGreyBlue400", "ObbeZoGrey500").DisplayValue;
        }
    }

    public ObbeZoCheckbox()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The derived properties have no backing store, so bindings only refresh when this method
    /// re-raises them. Those nested calls pass names that match no branch here, so they cannot
    /// recurse further.
    /// </summary>
    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(IsChecked) ||
            propertyName == nameof(HasValidationError))
        {
            OnPropertyChanged(nameof(AccessibilityLabel));
            OnPropertyChanged(nameof(BoxBackgroundColor));
            OnPropertyChanged(nameof(BorderColor));
        }
        else if (propertyName == nameof(IsDisabled))
        {
            Checkbox.Opacity = 1.0d;
        }
    }

    private void CheckboxLabel_Tapped(object sender, TappedEventArgs e)
    {
        // Setting `IsChecked` goes through `SetValue`, so the derived colours and label refresh
        // through `OnPropertyChanged`.
        IsChecked = !IsChecked;
    }

    public event EventHandler<EventArgs> CheckedChanged;

    private void Checkbox_CheckChanged(object sender, EventArgs e)
    {
        // `AccessibilityLabel` reads `IsChecked` at call time, so the announcement includes the
        // state after the change.
        ObbeZoSemanticScreenReader.AnnounceWithDelay(AccessibilityLabel);

        // The original event args are forwarded with this view as the sender.
        CheckedChanged?.Invoke(this, e);
    }
}
