using System.ComponentModel;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;

#pragma warning disable MVVMTK0045

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

/// <summary>
///     Reusable table button control.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
[ContentProperty("Content")]
public partial class ObbeZoTableButton
{
    /// <summary>
    /// Default icon width in device-independent units (dp).
    /// </summary>
    private const double DefaultIconWidth = 28d;

    /// <summary>
    /// Default icon height in device-independent units (dp).
    /// </summary>
    private const double DefaultIconHeight = 28d;

    /// <summary>
    /// Android-specific suffix for accessibility text to identify the button element.
    /// </summary>
    private readonly string _accessibilityTextAndroidSuffix;

    /// <summary>
    /// Initializes a new instance of the ObbeZoTableButton class.
    /// </summary>
    /// <remarks>
    /// Sets up the accessibility suffix and initializes the XAML component.
    /// The accessibility suffix is appended to the accessibility text.
    /// </remarks>
    public ObbeZoTableButton()
    {
        // The suffix is read once, before InitializeComponent, so bindings to AccessibilityText
        // created there already see it. A later change of the resource culture is not picked up by
        // an existing instance.
        _accessibilityTextAndroidSuffix = AppResources.AccessibilitySuffix_Button;
        InitializeComponent();
    }

    #region Bindable Properties

    /// <summary>
    /// Bindable property for the AccessibilityText.
    /// </summary>
    public static readonly BindableProperty AccessibilityTextProperty = BindableProperty.Create(
        nameof(AccessibilityText), typeof(string), typeof(ObbeZoTableButton));

    /// <summary>
    /// Bindable property for the IsBusy state.
    /// </summary>
    public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(
        nameof(IsBusy), typeof(bool), typeof(ObbeZoTableButton), propertyChanged: (bindable, _, _) =>
        {
            // The callback is static and shared by every instance, so the changed instance is
            // recovered from the bindable argument.
            if (bindable is ObbeZoTableButton control)
            {
                // DividerVisible depends on IsBusy, so listeners are told it changed; the divider
                // is hidden while skeletons show.
                control.OnPropertyChanged(nameof(DividerVisible));
            }
        });

    /// <summary>
    /// Bindable property for the Command.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(
        nameof(Command), typeof(ICommand), typeof(ObbeZoTableButton));

    /// <summary>
    /// Bindable property for the CommandParameter.
    /// </summary>
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
        nameof(CommandParameter), typeof(object), typeof(ObbeZoTableButton));

    /// <summary>
    /// Bindable property for the IconSource.
    /// </summary>
    public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(
        nameof(IconSource), typeof(string), typeof(ObbeZoTableButton));

    /// <summary>
    /// Bindable property for the IconColor.
    /// </summary>
    public static readonly BindableProperty IconColorProperty = BindableProperty.Create(
        nameof(IconColor), typeof(Color), typeof(ObbeZoTableButton));

    /// <summary>
    /// Bindable property for the HasIcon.
    /// </summary>
    public static readonly BindableProperty HasIconProperty = BindableProperty.Create(
        nameof(HasIcon), typeof(bool), typeof(ObbeZoTableButton), false);

    /// <summary>
    /// Bindable property for icon width.
    /// </summary>
    public static readonly BindableProperty IconWidthProperty = BindableProperty.Create(
        nameof(IconWidth), typeof(double), typeof(ObbeZoTableButton), DefaultIconWidth);

    /// <summary>
    /// Bindable property for icon height.
    /// </summary>
    public static readonly BindableProperty IconHeightProperty = BindableProperty.Create(
        nameof(IconHeight), typeof(double), typeof(ObbeZoTableButton), DefaultIconHeight);

    /// <summary>
    /// Indicates the divider should no be draw afterwards.
    /// </summary>
    public static readonly BindableProperty ShowDividerProperty = BindableProperty.Create(
        nameof(ShowDivider), typeof(bool), typeof(ObbeZoTableButton), true, propertyChanged: (bindable, _, _) =>
        {
            // The callback is static, so the instance to notify comes from the bindable argument.
            if (bindable is ObbeZoTableButton control)
            {
                // ShowDivider feeds DividerVisible, so listeners must be told it changed as well.
                control.OnPropertyChanged(nameof(DividerVisible));
            }
        });

    /// <summary>
    /// Bindable property for the Text.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindableProperty.Create(
        nameof(Text), typeof(string), typeof(ObbeZoTableButton));

    #endregion

    /// <summary>
    /// Gets or sets the accessibility text.
    /// </summary>
    public string AccessibilityText
    {
        // The stored value never includes the suffix; it is appended on every read, and a null or
        // unset value reads as the suffix alone. Copying this getter's result back into the setter
        // would append the suffix a second time.
        get => (string)GetValue(AccessibilityTextProperty) + _accessibilityTextAndroidSuffix;
        set => SetValue(AccessibilityTextProperty, value);
    }

    /// <summary>
    /// Gets or sets whether the control is in a busy state.
    /// </summary>
    public bool IsBusy
    {
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);
    }

    /// <summary>
    /// Gets or sets the command to execute when the button is tapped.
    /// </summary>
    public ICommand Command
    {
        // This is null when nothing is bound, and a tap then runs nothing.
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the parameter to pass to the command.
    /// </summary>
    public object CommandParameter
    {
        // This is passed unchanged to the tap recognizer's command, and null when unset.
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Gets or sets the icon source.
    /// </summary>
    public string IconSource
    {
        get => (string)GetValue(IconSourceProperty);
        set => SetValue(IconSourceProperty, value);
    }

    /// <summary>
    /// Gets or sets the icon color.
    /// </summary>
    public Color IconColor
    {
        // This is null unless set, in which case the image gets no tint.
        get => (Color)GetValue(IconColorProperty);
        set => SetValue(IconColorProperty, value);
    }

    /// <summary>
    /// Gets or sets whether an icon should be displayed.
    /// </summary>
    public bool HasIcon
    {
        // The triggers swap the whole control template on this value, so it chooses between the
        // icon layout and the text-only layout.
        get => (bool)GetValue(HasIconProperty);
        set => SetValue(HasIconProperty, value);
    }

    /// <summary>
    /// Gets or sets the icon width.
    /// </summary>
    public double IconWidth
    {
        // This defaults to 28 and is bound to the icon container's WidthRequest; the container
        // also adds a 16 right margin.
        get => (double)GetValue(IconWidthProperty);
        set => SetValue(IconWidthProperty, value);
    }

    /// <summary>
    /// Gets or sets the icon height.
    /// </summary>
    public double IconHeight
    {
        get => (double)GetValue(IconHeightProperty);
        set => SetValue(IconHeightProperty, value);
    }

    /// <summary>
    /// Returns whether the divider should be shown.
    /// </summary>
    public bool DividerVisible
    {
        // DividerVisible has no bindable property behind it, so bindings only refresh when the
        // IsBusy and ShowDivider change callbacks raise PropertyChanged for it. Any new input to
        // this expression needs the same notification.
        get => ShowDivider && !IsBusy;
    }

    /// <summary>
    /// Gets or sets whether the divider should be shown.
    /// </summary>
    public bool ShowDivider
    {
        get => (bool)GetValue(ShowDividerProperty);
        set => SetValue(ShowDividerProperty, value);
    }

    /// <summary>
    /// Gets or sets the button text.
    /// </summary>
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }
}
