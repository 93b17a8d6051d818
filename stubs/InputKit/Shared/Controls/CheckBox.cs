// Stand-in for InputKit's CheckBox (not served here): a box that shows a check mark while IsChecked. A tap
// toggles IsChecked unless IsDisabled and then runs CheckChangedCommand; each change of IsChecked, also one that
// arrives through a binding, raises CheckChanged, but only the user's tap runs the command.
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Path = Microsoft.Maui.Controls.Shapes.Path;

namespace InputKit.Shared.Controls;

public class CheckBox : Grid
{
    public static readonly BindableProperty IsCheckedProperty =
        BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay,
            propertyChanged: (bindable, _, _) => ((CheckBox)bindable).OnCheckChanged());

    public static readonly BindableProperty IconColorProperty =
        BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(CheckBox), Colors.Black,
            propertyChanged: (bindable, _, value) => ((CheckBox)bindable)._checkMark.Stroke = (Color)value);

    public static readonly BindableProperty BoxBackgroundColorProperty =
        BindableProperty.Create(nameof(BoxBackgroundColor), typeof(Color), typeof(CheckBox), null,
            propertyChanged: (bindable, _, value) => ((CheckBox)bindable).outlineBox.BackgroundColor = (Color)value);

    public static readonly BindableProperty BorderColorProperty =
        BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CheckBox), Colors.Black,
            propertyChanged: (bindable, _, value) => ((CheckBox)bindable).outlineBox.Stroke = (Color)value);

    public static readonly BindableProperty IsDisabledProperty =
        BindableProperty.Create(nameof(IsDisabled), typeof(bool), typeof(CheckBox), false);

    public static readonly BindableProperty CheckChangedCommandProperty =
        BindableProperty.Create(nameof(CheckChangedCommand), typeof(ICommand), typeof(CheckBox));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CheckBox));

    protected readonly Border outlineBox;
    private readonly Path _checkMark;

    public CheckBox()
    {
        _checkMark = new Path
        {
            Data = (Geometry)new PathGeometryConverter().ConvertFromInvariantString("M 4,12 L 9,17 L 20,6"),
            Stroke = IconColor,
            StrokeThickness = 2,
            IsVisible = false,
        };
        outlineBox = new Border
        {
            WidthRequest = 24,
            HeightRequest = 24,
            StrokeThickness = 2,
            Stroke = BorderColor,
            Content = _checkMark,
        };
        Children.Add(outlineBox);
        GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
    }

    public event EventHandler CheckChanged;

    public bool IsChecked
    {
        get => (bool)GetValue(IsCheckedProperty);
        set => SetValue(IsCheckedProperty, value);
    }

    public Color IconColor
    {
        get => (Color)GetValue(IconColorProperty);
        set => SetValue(IconColorProperty, value);
    }

    public Color BoxBackgroundColor
    {
        get => (Color)GetValue(BoxBackgroundColorProperty);
        set => SetValue(BoxBackgroundColorProperty, value);
    }

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public bool IsDisabled
    {
        get => (bool)GetValue(IsDisabledProperty);
        set => SetValue(IsDisabledProperty, value);
    }

    public ICommand CheckChangedCommand
    {
        get => (ICommand)GetValue(CheckChangedCommandProperty);
        set => SetValue(CheckChangedCommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    private void OnTapped()
    {
        if (!IsDisabled)
        {
            IsChecked = !IsChecked;
            if (CheckChangedCommand?.CanExecute(CommandParameter) == true)
            {
                CheckChangedCommand.Execute(CommandParameter);
            }
        }
    }

    private void OnCheckChanged()
    {
        _checkMark.IsVisible = IsChecked;
        CheckChanged?.Invoke(this, EventArgs.Empty);
    }
}
