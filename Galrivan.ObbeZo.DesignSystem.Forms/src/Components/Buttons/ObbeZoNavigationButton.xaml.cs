/*
 * Defines a bordered navigation control whose XAML layout binds to a title, subtitle, icon,
 * chevron colour, loading flags and a command with its parameter, all held as two-way bindable
 * properties. The NoColor flag drives IconColor through a change callback. The accessibility text
 * read from the control always ends with a button suffix taken from app resources in the
 * constructor.
 */
using Maui.Skeleton;
using Maui.Skeleton.Animations;
using System.Windows.Input;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

using Galrivan.ObbeZo.App.Content;
using ObbeZoControls = Galrivan.ObbeZo.DesignSystem.Forms.Controls;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public partial class ObbeZoNavigationButton : Border
{
    /// <summary>
    /// Every property here is created with BindingMode.TwoWay, so a binding to the control also
    /// writes changes back to its source.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ObbeZoNavigationButton), default(ICommand), BindingMode.TwoWay);
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ObbeZoNavigationButton), default(object), BindingMode.TwoWay);
    public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(ObbeZoNavigationButton), default(string), BindingMode.TwoWay);
    public static readonly BindableProperty SubTitleTextProperty = BindableProperty.Create(nameof(SubTitleText), typeof(string), typeof(ObbeZoNavigationButton), default(string), BindingMode.TwoWay);
    public static readonly BindableProperty SubTitleLoadingProperty = BindableProperty.Create(nameof(SubTitleLoading), typeof(bool), typeof(ObbeZoNavigationButton), default, BindingMode.TwoWay);
    public static readonly BindableProperty LoadingProperty = BindableProperty.Create(nameof(Loading), typeof(bool), typeof(ObbeZoNavigationButton), default, BindingMode.TwoWay);

    public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(string), typeof(ObbeZoIconButton), default(string), BindingMode.TwoWay);
    public static readonly BindableProperty NoColorProperty = BindableProperty.Create(nameof(NoColor), typeof(bool), typeof(ObbeZoControls.ObbeZoImage), false, BindingMode.TwoWay, propertyChanged: OnNoColorChanged);
    /// <summary>
    /// The default colour is looked up in Application.Current.Resources when the type is first
    /// initialised, so the "ObbeZoPink500" resource must already be loaded by then.
    /// </summary>
    public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(ObbeZoControls.ObbeZoImage), (Color)Application.Current.Resources["ObbeZoPink500"], BindingMode.TwoWay);
    public static readonly BindableProperty ChevronIconColorProperty = BindableProperty.Create(nameof(ChevronIconColor), typeof(Color), typeof(ObbeZoControls.ObbeZoImage), (Color)Application.Current.Resources["ObbeZoPink500"], BindingMode.TwoWay);

    public static readonly BindableProperty AccessibilityTextProperty = BindableProperty.Create(nameof(AccessibilityText), typeof(string), typeof(ObbeZoIconButton), default, BindingMode.TwoWay);
    public static readonly BindableProperty AccessibilityHintProperty = BindableProperty.Create(nameof(AccessibilityHint), typeof(string), typeof(ObbeZoIconButton), AppResources.Accessibility_DefaultHint, BindingMode.TwoWay);

    readonly string _accessibilityTextSuffix;

    public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }

    public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }

    public string TitleText { get { return (string)GetValue(TitleTextProperty); } set { SetValue(TitleTextProperty, value); } }

    public string SubTitleText { get { return (string)GetValue(SubTitleTextProperty); } set { SetValue(SubTitleTextProperty, value); } }

    public bool SubTitleLoading { get { return (bool)GetValue(SubTitleLoadingProperty); } set { SetValue(SubTitleLoadingProperty, value); } }

    public bool Loading { get { return (bool)GetValue(LoadingProperty); } set { SetValue(LoadingProperty, value); } }

    public string IconSource { get { return (string)GetValue(IconSourceProperty); } set { SetValue(IconSourceProperty, value); } }

    public bool NoColor { get { return (bool)GetValue(NoColorProperty); } set { SetValue(NoColorProperty, value); } }

    /// <summary>
    /// Setting NoColor to true clears IconColor to null. Setting it to false restores the
    /// "ObbeZoPink500" resource colour, which overwrites any custom IconColor set earlier.
    /// </summary>
    private static void OnNoColorChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // The callback is registered only on NoColorProperty and is used by this class, so the
        // bindable object is cast to this type.
        var b = (ObbeZoNavigationButton)bindable;
        if ((bool)newValue)
            b.IconColor = null;
        else
            b.IconColor = (Color)Application.Current.Resources["ObbeZoPink500"];
    }

    public Color IconColor { get { return (Color)GetValue(IconColorProperty); } set { SetValue(IconColorProperty, value); } }

    public Color ChevronIconColor { get { return (Color)GetValue(ChevronIconColorProperty); } set { SetValue(ChevronIconColorProperty, value); } }

    public string AccessibilityText
    {
        // The stored value never holds the suffix; it is added on each read. A null value reads
        // back as the suffix alone. If a value read here is assigned back, it is stored with the
        // suffix already included, and the next read adds the suffix again.
        get => (string)GetValue(AccessibilityTextProperty) + _accessibilityTextSuffix;
        set => SetValue(AccessibilityTextProperty, value);
    }

    public string AccessibilityHint { get => (string)GetValue(AccessibilityHintProperty); set => SetValue(AccessibilityHintProperty, value); }

    public ObbeZoNavigationButton()
    {
        // The readonly suffix is assigned before InitializeComponent, so any read of
        // AccessibilityText made while the XAML is set up already includes it.
        _accessibilityTextSuffix = AppResources.AccessibilitySuffix_Button;
        InitializeComponent();
    }
}
