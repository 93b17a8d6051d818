/*
 * A MAUI card view that shows a label, an amount and two checkmark lines and acts as one
 * selectable option, with all its text and selection state held in bindable properties. The
 * constructor makes the card its own binding context, so the XAML binds straight to these
 * properties. Tapping the card selects it, and checked-change notifications reaching the private
 * handler are raised again through CheckedChanged.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RadioButtonCard : ContentView
{
    public RadioButtonCard()
    {
        InitializeComponent();
        // Because the context is the card itself, bindings that a parent page places on this card
        // also resolve against the card rather than an inherited context.
        BindingContext = this;
    }

    public static readonly BindableProperty RadioButtonLabelTextProperty = BindableProperty.Create(nameof(RadioButtonLabelText), typeof(string), typeof(RadioButtonCard));

    public string RadioButtonLabelText
    {
        get => (string)GetValue(RadioButtonLabelTextProperty);
        set => SetValue(RadioButtonLabelTextProperty, value);
    }
    
    public static readonly BindableProperty AmountLabelTextProperty = BindableProperty.Create(nameof(AmountLabelText), typeof(string), typeof(RadioButtonCard));

    public string AmountLabelText
    {
        get => (string)GetValue(AmountLabelTextProperty);
        set => SetValue(AmountLabelTextProperty, value);
    }
    
    public static readonly BindableProperty Checkmark1LabelTextProperty = BindableProperty.Create(nameof(Checkmark1LabelText), typeof(string), typeof(RadioButtonCard));

    public string Checkmark1LabelText
    {
        get => (string)GetValue(Checkmark1LabelTextProperty);
        set => SetValue(Checkmark1LabelTextProperty, value);
    }
    
    public static readonly BindableProperty Checkmark2LabelTextProperty = BindableProperty.Create(nameof(Checkmark2LabelText), typeof(string), typeof(RadioButtonCard));

    public string Checkmark2LabelText
    {
        get => (string)GetValue(Checkmark2LabelTextProperty);
        set => SetValue(Checkmark2LabelTextProperty, value);
    }
    
    public static readonly BindableProperty GroupNameProperty = BindableProperty.Create(nameof(GroupName), typeof(string), typeof(RadioButtonCard));

    public string GroupName
    {
        get => (string)GetValue(GroupNameProperty);
        set => SetValue(GroupNameProperty, value);
    }
    
    /// <summary>
    /// Defaults to false with one-way binding, so a tap-driven change reaches a source only if the
    /// consumer binds it two-way.
    /// </summary>
    public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButtonCard));

    public bool IsChecked
    {
        get => (bool)GetValue(IsCheckedProperty);
        set => SetValue(IsCheckedProperty, value);
    }

    public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

    private void OnRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // The sender is replaced with this card, so subscribers see the card and not its inner
        // control, while the event args pass through unchanged.
        CheckedChanged?.Invoke(this, e);
    }
    
    private void TapGestureRecognizer_OnTapped(object sender, TappedEventArgs e)
    {
        // A tap only ever selects; tapping an already checked card sets the same value and changes
        // nothing.
        IsChecked = true;
    }
}
