using System.Windows.Input;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Footer with the primary button only. The layouts below add their secondary buttons above it.
/// </summary>
public class DefaultLayout : ContentView
{
    public static readonly BindableProperty PrimaryButtonTextProperty = BindableProperty.Create(nameof(PrimaryButtonText), typeof(string), typeof(DefaultLayout));
    public static readonly BindableProperty PrimaryButtonCommandProperty = BindableProperty.Create(nameof(PrimaryButtonCommand), typeof(ICommand), typeof(DefaultLayout));
    public static readonly BindableProperty PrimaryButtonEnabledProperty = BindableProperty.Create(nameof(PrimaryButtonEnabled), typeof(bool), typeof(DefaultLayout), true);
    public static readonly BindableProperty PrimaryButtonIsLoadingProperty = BindableProperty.Create(nameof(PrimaryButtonIsLoading), typeof(bool), typeof(DefaultLayout));
    public static readonly BindableProperty PrimaryButtonStyleProperty = BindableProperty.Create(nameof(PrimaryButtonStyle), typeof(Style), typeof(DefaultLayout));

    protected readonly VerticalStackLayout Buttons = new() { Spacing = 12 };

    public DefaultLayout()
    {
        Buttons.Children.Add(CreateButton("Primary"));
        Content = Buttons;
    }

    public string PrimaryButtonText { get => (string)GetValue(PrimaryButtonTextProperty); set => SetValue(PrimaryButtonTextProperty, value); }
    public ICommand PrimaryButtonCommand { get => (ICommand)GetValue(PrimaryButtonCommandProperty); set => SetValue(PrimaryButtonCommandProperty, value); }
    public bool PrimaryButtonEnabled { get => (bool)GetValue(PrimaryButtonEnabledProperty); set => SetValue(PrimaryButtonEnabledProperty, value); }
    public bool PrimaryButtonIsLoading { get => (bool)GetValue(PrimaryButtonIsLoadingProperty); set => SetValue(PrimaryButtonIsLoadingProperty, value); }
    public Style PrimaryButtonStyle { get => (Style)GetValue(PrimaryButtonStyleProperty); set => SetValue(PrimaryButtonStyleProperty, value); }

    /// <summary>
    /// A loading button bound to this layout's {prefix}ButtonText, Command, Enabled, IsLoading and
    /// Style properties; an empty text hides the button.
    /// </summary>
    protected ObbeZoLoadingButton CreateButton(string prefix)
    {
        var button = new ObbeZoLoadingButton();
        if (prefix != "Primary")
        {
            button.Variant = App.Implementation.Model.ButtonVariant.Secondary;
        }

        button.SetBinding(ObbeZoLoadingButton.TextProperty, new Binding(prefix + "ButtonText", source: this));
        button.SetBinding(ObbeZoLoadingButton.CommandProperty, new Binding(prefix + "ButtonCommand", source: this));
        button.SetBinding(IsEnabledProperty, new Binding(prefix + "ButtonEnabled", source: this));
        button.SetBinding(ObbeZoLoadingButton.IsLoadingProperty, new Binding(prefix + "ButtonIsLoading", source: this));
        button.SetBinding(StyleProperty, new Binding(prefix + "ButtonStyle", source: this));
        button.SetBinding(IsVisibleProperty, new Binding(prefix + "ButtonText", source: this, converter: new HasTextConverter()));
        return button;
    }

    private sealed class HasTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => !string.IsNullOrEmpty(value as string);
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
    }
}
