/*
 * Builds footer button stacks from bindable properties that pages set on the layout itself. The
 * constructor fills the protected Buttons stack with the primary button and then the label.
 * Subclass constructors run after it and insert their own buttons into that stack or move the
 * primary one elsewhere. Each button comes from CreateButton, which wires it by property name to
 * five properties that share a prefix, so a subclass only has to declare those properties for its
 * prefix.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Footer with the primary button only, and the footer's label below it. The layouts below add
/// their secondary buttons above it.
/// </summary>
public class DefaultLayout : ContentView
{
    public static readonly BindableProperty PrimaryButtonTextProperty = BindableProperty.Create(nameof(PrimaryButtonText), typeof(string), typeof(DefaultLayout));
    public static readonly BindableProperty PrimaryButtonCommandProperty = BindableProperty.Create(nameof(PrimaryButtonCommand), typeof(ICommand), typeof(DefaultLayout));
    /// <summary>
    /// Defaults to true so the primary button is enabled unless a page turns it off;
    /// PrimaryButtonIsVisible below defaults to true for the same reason.
    /// </summary>
    public static readonly BindableProperty PrimaryButtonEnabledProperty = BindableProperty.Create(nameof(PrimaryButtonEnabled), typeof(bool), typeof(DefaultLayout), true);
    public static readonly BindableProperty PrimaryButtonIsLoadingProperty = BindableProperty.Create(nameof(PrimaryButtonIsLoading), typeof(bool), typeof(DefaultLayout));
    public static readonly BindableProperty PrimaryButtonStyleProperty = BindableProperty.Create(nameof(PrimaryButtonStyle), typeof(Style), typeof(DefaultLayout));
    public static readonly BindableProperty PrimaryButtonIsVisibleProperty = BindableProperty.Create(nameof(PrimaryButtonIsVisible), typeof(bool), typeof(DefaultLayout), true);
    public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(DefaultLayout));
    /// <summary>
    /// Defaults to false, so the label stays hidden even with LabelText set until a page sets this
    /// to true.
    /// </summary>
    public static readonly BindableProperty LabelIsVisibleProperty = BindableProperty.Create(nameof(LabelIsVisible), typeof(bool), typeof(DefaultLayout));

    /// <summary>
    /// Subclasses rely on its order at the end of this constructor: the primary button at index 0
    /// and the label after it.
    /// </summary>
    protected readonly VerticalStackLayout Buttons = new() { Spacing = 12 };

    public DefaultLayout()
    {
        Buttons.Children.Add(CreateButton("Primary"));
        var label = new Label { StyleClass = ["LabelMediumFontSize"], HorizontalOptions = LayoutOptions.Center };
        label.SetBinding(Label.TextProperty, new Binding(nameof(LabelText), source: this));
        label.SetBinding(IsVisibleProperty, new Binding(nameof(LabelIsVisible), source: this));
        Buttons.Children.Add(label);
        Content = Buttons;
    }

    public string PrimaryButtonText { get => (string)GetValue(PrimaryButtonTextProperty); set => SetValue(PrimaryButtonTextProperty, value); }
    public ICommand PrimaryButtonCommand { get => (ICommand)GetValue(PrimaryButtonCommandProperty); set => SetValue(PrimaryButtonCommandProperty, value); }
    public bool PrimaryButtonEnabled { get => (bool)GetValue(PrimaryButtonEnabledProperty); set => SetValue(PrimaryButtonEnabledProperty, value); }
    public bool PrimaryButtonIsLoading { get => (bool)GetValue(PrimaryButtonIsLoadingProperty); set => SetValue(PrimaryButtonIsLoadingProperty, value); }
    public Style PrimaryButtonStyle { get => (Style)GetValue(PrimaryButtonStyleProperty); set => SetValue(PrimaryButtonStyleProperty, value); }
    public bool PrimaryButtonIsVisible { get => (bool)GetValue(PrimaryButtonIsVisibleProperty); set => SetValue(PrimaryButtonIsVisibleProperty, value); }
    public string LabelText { get => (string)GetValue(LabelTextProperty); set => SetValue(LabelTextProperty, value); }
    public bool LabelIsVisible { get => (bool)GetValue(LabelIsVisibleProperty); set => SetValue(LabelIsVisibleProperty, value); }

    /// <summary>
    /// A loading button bound to this layout's {prefix}ButtonText, Command, Enabled, IsLoading and
    /// Style properties; an empty text hides the button, and so does a false PrimaryButtonIsVisible
    /// the primary one.
    /// </summary>
    protected ObbeZoLoadingButton CreateButton(string prefix)
    {
        var button = new ObbeZoLoadingButton();
        // Every prefix except "Primary" gets the Secondary variant, so each button a subclass adds
        // is secondary.
        if (prefix != "Primary")
        {
            button.Variant = App.Implementation.Model.ButtonVariant.Secondary;
        }

        // The paths are built from the prefix, so "SecondaryTop" binds to SecondaryTopButtonText,
        // SecondaryTopButtonCommand and so on; a subclass that misspells or omits one of these
        // properties leaves that binding without a value.
        button.SetBinding(ObbeZoLoadingButton.TextProperty, new Binding(prefix + "ButtonText", source: this));
        button.SetBinding(ObbeZoLoadingButton.CommandProperty, new Binding(prefix + "ButtonCommand", source: this));
        button.SetBinding(IsEnabledProperty, new Binding(prefix + "ButtonEnabled", source: this));
        button.SetBinding(ObbeZoLoadingButton.IsLoadingProperty, new Binding(prefix + "ButtonIsLoading", source: this));
        button.SetBinding(StyleProperty, new Binding(prefix + "ButtonStyle", source: this));
        var isVisible = new MultiBinding { Converter = new HasTextConverter() };
        isVisible.Bindings.Add(new Binding(prefix + "ButtonText", source: this));
        // Only the primary button gets this second visibility input, so a secondary button is
        // hidden by an empty text alone.
        if (prefix == "Primary")
        {
            isVisible.Bindings.Add(new Binding(nameof(PrimaryButtonIsVisible), source: this));
        }
        button.SetBinding(IsVisibleProperty, isVisible);
        return button;
    }

    /// <summary>
    /// Visible when the text is not empty and every visibility that follows it is true.
    /// </summary>
    private sealed class HasTextConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[0] is the text and any further values are visibility flags. For example, text
        /// "Pay" with PrimaryButtonIsVisible true gives true, the same text with it false gives
        /// false, and a null or empty text gives false whatever follows.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) => !string.IsNullOrEmpty(values[0] as string) && values.Skip(1).All(v => v is true);
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
    }
}
