/*
 * Puts an ObbeZoButton and an ActivityIndicator in the same Grid cell, so the spinner lies over
 * the button. Each bindable property of this control reaches the inner button through a binding
 * whose source is this control. IsLoading drives both the spinner's visibility and, inverted, the
 * button's IsEnabled. Variant and IconLocation re-apply the style and content layout through their
 * changed callbacks. The constructor also calls both once, because changed callbacks do not fire
 * for default values.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;

/// <summary>
/// Button that shows a spinner instead of its text while IsLoading; the variant picks its style.
/// </summary>
public class ObbeZoLoadingButton : ContentView
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ObbeZoLoadingButton));
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ObbeZoLoadingButton));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ObbeZoLoadingButton));
    public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(ObbeZoLoadingButton));
    /// <summary>
    /// The callback runs only when the value changes, so the default Left is applied by the
    /// constructor call.
    /// </summary>
    public static readonly BindableProperty IconLocationProperty = BindableProperty.Create(nameof(IconLocation), typeof(IconLocation), typeof(ObbeZoLoadingButton), IconLocation.Left, propertyChanged: (b, _, _) => ((ObbeZoLoadingButton)b).UpdateIconLocation());
    public static readonly BindableProperty VariantProperty = BindableProperty.Create(nameof(Variant), typeof(ButtonVariant), typeof(ObbeZoLoadingButton), ButtonVariant.Primary, propertyChanged: (b, _, _) => ((ObbeZoLoadingButton)b).UpdateStyle());
    public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(ObbeZoLoadingButton));

    private readonly ObbeZoButton _button = new();

    public ObbeZoLoadingButton()
    {
        _button.SetBinding(Button.TextProperty, new Binding(nameof(Text), source: this));
        _button.SetBinding(Button.CommandProperty, new Binding(nameof(Command), source: this));
        _button.SetBinding(Button.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        _button.SetBinding(Button.ImageSourceProperty, new Binding(nameof(IconSource), source: this));
        // While IsLoading is true the button is disabled, so its command cannot start again during
        // loading.
        _button.SetBinding(IsEnabledProperty, new Binding(nameof(IsLoading), source: this, converter: new Converters.InverseBoolConverter()));

        // The spinner always runs; only its visibility, bound to IsLoading, decides whether it is
        // seen.
        var spinner = new ActivityIndicator { IsRunning = true, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        spinner.SetBinding(IsVisibleProperty, new Binding(nameof(IsLoading), source: this));

        // With no rows or columns set, both children share one cell, and the spinner, added last,
        // draws on top of the button.
        Content = new Grid { Children = { _button, spinner } };
        UpdateStyle();
        UpdateIconLocation();
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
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

    public ImageSource IconSource
    {
        get => (ImageSource)GetValue(IconSourceProperty);
        set => SetValue(IconSourceProperty, value);
    }

    public IconLocation IconLocation
    {
        get => (IconLocation)GetValue(IconLocationProperty);
        set => SetValue(IconLocationProperty, value);
    }

    public ButtonVariant Variant
    {
        get => (ButtonVariant)GetValue(VariantProperty);
        set => SetValue(VariantProperty, value);
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    private void UpdateIconLocation()
    {
        // The second argument, 8, is the spacing between the image and the text.
        _button.ContentLayout = new Button.ButtonContentLayout(IconLocation == IconLocation.Right ? Button.ButtonContentLayout.ImagePosition.Right : Button.ButtonContentLayout.ImagePosition.Left, 8);
    }

    /// <summary>
    /// Primary buttons take the filled style, every other variant the outlined one.
    /// </summary>
    private void UpdateStyle()
    {
        var key = Variant == ButtonVariant.Primary ? "ObbeZoButtonPrimary" : "ObbeZoButtonOutline";
        // If there is no current Application or the key is missing, the button keeps its current
        // style. The == true comparison treats a null result as false.
        if (Application.Current?.Resources.TryGetValue(key, out var style) == true)
        {
            _button.Style = (Style)style;
        }
    }
}
