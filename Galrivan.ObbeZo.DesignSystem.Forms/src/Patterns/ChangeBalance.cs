using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns;

/// <summary>
/// Amount choice for a top-up or withdrawal: the fixed amounts as radio buttons, a free amount
/// entry and the entry's info text, bound to a ChangeBalanceViewModel. IsLoading dims it behind a
/// spinner.
/// </summary>
public class ChangeBalance : ContentView
{
    public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(ChangeBalance));

    public ChangeBalance()
    {
        var radioButtons = new RadioButtons();
        radioButtons.SetBinding(RadioButtons.CustomRadioButtonsListProperty, new Binding("RadioButtonAmountObjects"));
        radioButtons.SetBinding(RadioButtons.SelectedValueProperty, new Binding("RadioInputValue", BindingMode.TwoWay));

        var currencyEntry = new CurrencyEntry();
        currencyEntry.SetBinding(BindingContextProperty, new Binding("CurrencyEntryViewModel"));

        var infoLabel = new Label { StyleClass = new List<string> { "LabelSmallFontSize" } };
        infoLabel.SetBinding(Label.TextProperty, new Binding("DefaultEntryInfoText"));

        var layout = new ActivityLayout { Content = new VerticalStackLayout { Spacing = 16, Children = { radioButtons, currencyEntry, infoLabel } } };
        layout.SetBinding(ActivityLayout.IsBusyProperty, new Binding(nameof(IsLoading), source: this));
        Content = layout;
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }
}
