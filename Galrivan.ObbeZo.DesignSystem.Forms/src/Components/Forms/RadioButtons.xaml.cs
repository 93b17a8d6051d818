/*
 * Implements a radio-button group: the item list becomes the stack layout's items source, and the
 * two-way SelectedValue string is kept in step with each item's IsSelected. Item check changes
 * reach the view through RadioButtonCheckedChangedCommand, which sets SelectedValue. The
 * property-changed callback then selects the items whose Value matches and clears the others.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public partial class RadioButtons : ContentView
{
    /// <summary>
    /// Defaults to two-way binding, so a selection made by tapping flows back to the bound source.
    /// </summary>
    public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create("SelectedValueProperty",
        typeof(string), typeof(RadioButtons), coerceValue: null,
        propertyChanged: OnSelectedValuePropertyChanged, defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty CustomRadioButtonsListProperty =
        BindableProperty.Create(nameof(CustomRadioButtonsList),
            typeof(IList<RadioButtonViewModel>), typeof(RadioButtons), new ObservableCollection<RadioButtonViewModel>(),
            propertyChanged: OnCustomRadioButtonsListPropertyChanged,
            defaultBindingMode: BindingMode.OneWay);


    public ICommand RadioButtonCheckedChangedCommand { get; private set; }

    public string SelectedValue
    {
        get => (string)GetValue(SelectedValueProperty);
        set => SetValue(SelectedValueProperty, value);
    }

    /// <summary>
    /// A null new value fails the string test, leaving every item unchanged; with value "b" over
    /// items "a","b","c", only "b" ends up selected.
    /// </summary>
    private static void OnSelectedValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is RadioButtons radioButtons && newValue is string value)
        {
            foreach (var item in radioButtons.CustomRadioButtonsList)
            {
                item.IsSelected = item.Value == value;
            }
        }
    }

    public ObservableCollection<RadioButtonViewModel> CustomRadioButtonsList
    {
        get => (ObservableCollection<RadioButtonViewModel>)GetValue(CustomRadioButtonsListProperty);
        set => SetValue(CustomRadioButtonsListProperty, value);
    }

    /// <summary>
    /// Only list values are applied to the layout; anything else is ignored.
    /// </summary>
    private static void OnCustomRadioButtonsListPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is RadioButtons radioButtons && newValue is IList<RadioButtonViewModel> items)
        {
            BindableLayout.SetItemsSource(radioButtons.RadioButtonsStacklayout, items);
        }
    }
    public RadioButtons()
    {
        InitializeComponent();

        RadioButtonCheckedChangedCommand = new Command<RadioButtonCheckedChangedEventModel>(RadioButtonCheckedChanged);
    }

    /// <summary>
    /// Unchecked events, which come from the previously selected button being cleared, are ignored
    /// so they cannot overwrite the new selection; a repeat of the current value is skipped as
    /// well.
    /// </summary>
    private void RadioButtonCheckedChanged(RadioButtonCheckedChangedEventModel model)
    {
        if(model is null || model.Value == SelectedValue || !model.IsSelected)
            return;

        SelectedValue = model.Value;
    }
}
