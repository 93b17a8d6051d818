/*
 * Shows a list of color codes as rows in a flex layout and keeps the row matching
 * SelectedColorCode marked, with the selection bound two-way. When the list changes, fresh
 * ColorSelectionRow objects are built. When the selection changes, the rows already in the layout
 * are reused. In both cases ApplyDataToControl sets each row's IsSelected and assigns the rows as
 * ItemsSource. A tap selects its color, or resets to FallbackColorCode when deselection is enabled
 * and the tapped color is already selected. InitializeComponent must run before any population,
 * because it creates ColorsFlexLayout.
 */
using System.Collections.ObjectModel;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public partial class ColorPicker : ContentView
{
    public static readonly BindableProperty SelectedColorCodeProperty =
        BindableProperty.Create(
            nameof(SelectedColorCode),
            typeof(string),
            typeof(ColorPicker),
            null,
            BindingMode.TwoWay,
            null,
            OnSelectedColorCodePropertyChanged,
            null
        );

    public string SelectedColorCode
    {
        get => (string)GetValue(SelectedColorCodeProperty);
        set => SetValue(SelectedColorCodeProperty, value);
    }

    private static void OnSelectedColorCodePropertyChanged(
        BindableObject bindable,
        Object oldValue,
        Object newValue
    )
    {
        if (bindable is not ColorPicker colorPickerControl)
        {
            return;
        }

        // With no rows assigned yet there is nothing to mark, and the next ApplyDataToControl call
        // reads SelectedColorCode anyway.
        if (colorPickerControl.ColorsFlexLayout.ItemsSource == null)
        {
            return;
        }

        // Reuses the current rows and only flips IsSelected. The cast relies on ItemsSource having
        // been set by ApplyDataToControl.
        ApplyDataToControl(
            (ObservableCollection<ColorSelectionRow>)colorPickerControl.ColorsFlexLayout.ItemsSource,
            colorPickerControl
        );
    }

    /// <summary>
    /// The property is typed IList&lt;string&gt;, while the CLR accessor returns
    /// ObservableCollection&lt;string&gt;. A plain list is read back through the accessor as a copy.
    /// </summary>
    public static readonly BindableProperty CustomColorCodesListProperty =
        BindableProperty.Create(
            nameof(CustomColorCodesList),
            typeof(IList<string>),
            typeof(ColorPicker),
            new List<string>(GetDefaultColorCodes()),
            BindingMode.OneWay,
            propertyChanged: OnCustomColorCodesListPropertyChanged
        );

    public ObservableCollection<string> CustomColorCodesList
    {
        // Adding to the collection returned for a plain stored list leaves the stored value
        // unchanged.
        get => GetValue(CustomColorCodesListProperty) switch
        {
            ObservableCollection<string> collection => collection,
            IList<string> list => new ObservableCollection<string>(list),
            _ => null
        };
        set => SetValue(CustomColorCodesListProperty, value);
    }

    private static void OnCustomColorCodesListPropertyChanged(
        BindableObject bindable,
        Object oldValue,
        Object newValue
    )
    {
        if (bindable is not ColorPicker colorPickerControl)
        {
            return;
        }

        var newColorCodes = (IList<string>)newValue;
        // A null list falls back to the twelve default codes, and each new list gets fresh rows
        // marked against the current selection.
        ApplyDataToControl(
            ConvertToInternalListType(newColorCodes ?? GetDefaultColorCodes()),
            colorPickerControl
        );
    }

    public static readonly BindableProperty FallbackColorCodeProperty =
        BindableProperty.Create(
            nameof(FallbackColorCode),
            typeof(string),
            typeof(ColorPicker),
            null,
            BindingMode.OneWay
        );

    public string FallbackColorCode
    {
        get => (string)GetValue(FallbackColorCodeProperty);
        set => SetValue(FallbackColorCodeProperty, value);
    }

    public static readonly BindableProperty IsDeselectEnabledProperty =
        BindableProperty.Create(
            nameof(IsDeselectEnabled),
            typeof(bool),
            typeof(ColorPicker),
            null,
            BindingMode.OneWay
        );

    public bool IsDeselectEnabled
    {
        get => (bool)GetValue(IsDeselectEnabledProperty);
        set => SetValue(IsDeselectEnabledProperty, value);
    }

    public ColorPicker()
    {
        InitializeComponent();
        // Builds the initial rows from the stored list, which at construction is the default list
        // of twelve codes.
        ApplyDataToControl(
            ConvertToInternalListType(
                (IList<string>)GetValue(CustomColorCodesListProperty) ?? GetDefaultColorCodes()
            ),
            this
        );
    }

    private void OnColorTapped(object sender, EventArgs e)
    {
        // A tap with no TappedEventArgs or no parameter yields null, which then becomes the
        // selection.
        var chosenColor = (e as TappedEventArgs)?.Parameter?.ToString();

        // Allow to deselect an already selected color
        if (chosenColor == SelectedColorCode && IsDeselectEnabled)
        {
            // For example, tapping "Blue" while "Blue" is selected sets FallbackColorCode, which
            // is null unless set, and the change callback re-marks the rows.
            SelectedColorCode = FallbackColorCode;
            return;
        }

        SelectedColorCode = chosenColor;
    }

    private static void ApplyDataToControl(
        ObservableCollection<ColorSelectionRow> colorCodes,
        ColorPicker control
    )
    {
        foreach (var colorCode in colorCodes)
        {
            // String equality is case-sensitive, so "blue" does not match "Blue", and duplicate
            // codes are all marked together.
            colorCode.IsSelected = colorCode.ColorCode == control.SelectedColorCode;
        }

        control.ColorsFlexLayout.ItemsSource = colorCodes;
    }

    private static ObservableCollection<ColorSelectionRow> ConvertToInternalListType(
        IEnumerable<string> list
    )
    {
        // Rows start with only ColorCode set. IsSelected is assigned afterwards in
        // ApplyDataToControl.
        return new ObservableCollection<ColorSelectionRow>(
            list.Select(
                colorCode =>
                    new ColorSelectionRow()
                    {
                        ColorCode = colorCode
                    }
            )
        );
    }

    private static IEnumerable<string> GetDefaultColorCodes()
    {
        // Returns a new list on each call, so the defaults held by different pickers are separate
        // lists.
        return new List<string>()
        {
            "Pink",
            "Green",
            "Sky",
            "Yellow",
            "Orange",
            "Purple",
            "Red",
            "Lime",
            "Blue",
            "Silver",
            "Grey",
            "Black"
        };
    }
}
