/*
 * Stacks an ObbeZoCheckbox above an underlined link button. All state lives in this control's
 * bindable properties, which reach the children through bindings whose source is this control.
 * IsChecked binds two-way at both levels, so a tap on the inner checkbox reaches a view model
 * bound to this control. ButtonText labels the link, and BrowserCommand runs when it is tapped.
 */
using System.Windows.Input;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

/// <summary>
/// Checkbox with a label, followed by a link button that opens the text being agreed to.
/// </summary>
public class ObbeZoLabeledCheckbox : ContentView
{
    /// <summary>
    /// Two-way by default, so a view model binding gets the checked state back without naming a
    /// mode.
    /// </summary>
    public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(ObbeZoLabeledCheckbox), false, BindingMode.TwoWay);
    public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(ObbeZoLabeledCheckbox));
    public static readonly BindableProperty ButtonTextProperty = BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(ObbeZoLabeledCheckbox));
    public static readonly BindableProperty AccessibilityLabelProperty = BindableProperty.Create(nameof(AccessibilityLabel), typeof(string), typeof(ObbeZoLabeledCheckbox));
    public static readonly BindableProperty BrowserCommandProperty = BindableProperty.Create(nameof(BrowserCommand), typeof(ICommand), typeof(ObbeZoLabeledCheckbox));

    public ObbeZoLabeledCheckbox()
    {
        var checkbox = new ObbeZoCheckbox();
        // An explicit TwoWay binding writes the inner checkbox's state back into IsChecked. A
        // one-way binding would leave this control's value stale after a tap.
        checkbox.SetBinding(ObbeZoCheckbox.IsCheckedProperty, new Binding(nameof(IsChecked), BindingMode.TwoWay, source: this));
        checkbox.SetBinding(ObbeZoCheckbox.LabelTextProperty, new Binding(nameof(LabelText), source: this));
        checkbox.SetBinding(ObbeZoCheckbox.AccessibilityLabelProperty, new Binding(nameof(AccessibilityLabel), source: this));

        // Start alignment keeps the link at its text width on the left instead of stretching it
        // across the row.
        var linkButton = new Buttons.ObbeZoButton { Underline = true, HorizontalOptions = LayoutOptions.Start };
        linkButton.SetBinding(Button.TextProperty, new Binding(nameof(ButtonText), source: this));
        linkButton.SetBinding(Button.CommandProperty, new Binding(nameof(BrowserCommand), source: this));

        Content = new VerticalStackLayout { Children = { checkbox, linkButton } };
    }

    public bool IsChecked
    {
        get => (bool)GetValue(IsCheckedProperty);
        set => SetValue(IsCheckedProperty, value);
    }

    public string LabelText
    {
        get => (string)GetValue(LabelTextProperty);
        set => SetValue(LabelTextProperty, value);
    }

    public string ButtonText
    {
        get => (string)GetValue(ButtonTextProperty);
        set => SetValue(ButtonTextProperty, value);
    }

    public string AccessibilityLabel
    {
        get => (string)GetValue(AccessibilityLabelProperty);
        set => SetValue(AccessibilityLabelProperty, value);
    }

    public ICommand BrowserCommand
    {
        get => (ICommand)GetValue(BrowserCommandProperty);
        set => SetValue(BrowserCommandProperty, value);
    }
}
