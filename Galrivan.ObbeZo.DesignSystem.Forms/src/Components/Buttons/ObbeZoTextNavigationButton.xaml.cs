/*
 * A MAUI ContentView that exposes bindable text, command, command parameter, icon source, icon
 * size and an accessibility type for its XAML layout to bind to. AccessibilityText and
 * AccessibilityHint are read-only values computed from Text and AccessibilityType. They refresh
 * only because the change callbacks on those two bindable properties raise change notifications
 * for them. The hint is a localized resource string chosen by the accessibility type.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Types;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

[ExcludeFromCodeCoverage]
public partial class ObbeZoTextNavigationButton : ContentView
{
    /// <summary>
    /// Used as the default values of IconWidthProperty and IconHeightProperty, so an icon is 20 by
    /// 20 unless a binding sets another size.
    /// </summary>
    private const double DefaultIconWidth = 20;
    private const double DefaultIconHeight = 20;

    /// <summary>
    /// Computed on every read with no backing store, so bindings see new values only when
    /// OnPropertyChanged is raised for these names.
    /// </summary>
    public string AccessibilityText => Text;
    public string AccessibilityHint => LocalizeAccessibilityType(AccessibilityType);

    public static readonly BindableProperty TextProperty = BindableProperty.Create(
        nameof(Text),
        typeof(string),
        typeof(ObbeZoTextNavigationButton),
        propertyChanged: (control, oldValue, newValue) =>
        {
            // The callback is static, so it casts the bindable object to reach the instance and
            // raise notifications for both derived accessibility values.
            if (control is ObbeZoTextNavigationButton button)
            {
                button.OnPropertyChanged(nameof(AccessibilityText));
                button.OnPropertyChanged(nameof(AccessibilityHint));
            }
        });

    public static readonly BindableProperty CommandProperty = BindableProperty.Create(
        nameof(Command),
        typeof(ICommand),
        typeof(ObbeZoTextNavigationButton));

    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
        nameof(CommandParameter),
        typeof(object),
        typeof(ObbeZoTextNavigationButton));

    public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(
        nameof(IconSource),
        typeof(string),
        typeof(ObbeZoTextNavigationButton));

    public static readonly BindableProperty IconWidthProperty = BindableProperty.Create(
        nameof(IconWidth),
        typeof(double),
        typeof(ObbeZoTextNavigationButton),
        DefaultIconWidth);

    public static readonly BindableProperty IconHeightProperty = BindableProperty.Create(
        nameof(IconHeight),
        typeof(double),
        typeof(ObbeZoTextNavigationButton),
        DefaultIconHeight);

    /// <summary>
    /// Defaults to Button, so AccessibilityHint resolves to the Accessibility_Button resource until
    /// the type is set.
    /// </summary>
    public static readonly BindableProperty AccessibilityTypeProperty = BindableProperty.Create(
        nameof(AccessibilityType),
        typeof(AccessibilityType),
        typeof(ObbeZoTextNavigationButton),
        AccessibilityType.Button,
        propertyChanged: (control, oldValue, newValue) =>
        {
            if (control is ObbeZoTextNavigationButton button)
            {
                button.AccessibilityType = (AccessibilityType)newValue;
                // AccessibilityHint depends on this property, so it is re-announced whenever the
                // type changes.
                button.OnPropertyChanged(nameof(AccessibilityHint));
            }
        });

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

    public string IconSource
    {
        get => (string)GetValue(IconSourceProperty);
        set => SetValue(IconSourceProperty, value);
    }

    public double IconWidth
    {
        get => (double)GetValue(IconWidthProperty);
        set => SetValue(IconWidthProperty, value);
    }

    public double IconHeight
    {
        get => (double)GetValue(IconHeightProperty);
        set => SetValue(IconHeightProperty, value);
    }

    public AccessibilityType AccessibilityType
    {
        get => (AccessibilityType)GetValue(AccessibilityTypeProperty);
        set => SetValue(AccessibilityTypeProperty, value);
    }

    public ObbeZoTextNavigationButton()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Maps Link to the Link resource. Button and any other enum value fall back to the
    /// Accessibility_Button resource, so the hint always gets a localized string.
    /// </summary>
    private static string LocalizeAccessibilityType(AccessibilityType buttonType)
    {
        return buttonType switch
        {
            AccessibilityType.Button => App.Content.AppResources.Accessibility_Button,
            AccessibilityType.Link => App.Content.AppResources.Link,
            _ => App.Content.AppResources.Accessibility_Button,
        };
    }
}
