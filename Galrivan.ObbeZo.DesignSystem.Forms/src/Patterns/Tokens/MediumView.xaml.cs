/*
 * Holds the bindable state of a medium view: a busy flag, the medium and personalization kinds, an
 * accessibility label, a method name and a title. Title and MethodName share one change callback,
 * which re-raises a change notice for the computed AccessibilityTitle so bindings to it refresh
 * when either input changes.
 */
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens;

public partial class MediumView
{
    public static readonly BindableProperty IsBusyProperty =
        BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(MediumView));

    public bool IsBusy
    {
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);
    }

    public static readonly BindableProperty MediumTypeProperty =
        BindableProperty.Create(nameof(MediumType), typeof(MediumType), typeof(MediumView));

    public MediumType MediumType
    {
        get => (MediumType)GetValue(MediumTypeProperty);
        set => SetValue(MediumTypeProperty, value);
    }

    public static readonly BindableProperty PersonalizedTypeProperty =
        BindableProperty.Create(nameof(PersonalizedType), typeof(PersonalizedType), typeof(MediumView));

    public PersonalizedType PersonalizedType
    {
        get => (PersonalizedType)GetValue(PersonalizedTypeProperty);
        set => SetValue(PersonalizedTypeProperty, value);
    }
    
    public static readonly BindableProperty MethodNameProperty = BindableProperty.Create(
        nameof(MethodName),
        typeof(string),
        typeof(MediumView),
        propertyChanged: CustomPropertyChanged);

    public string MethodName
    {
        get => (string)GetValue(MethodNameProperty);
        set => SetValue(MethodNameProperty, value);
    }
    
    public static readonly BindableProperty MediumAccessibilityLabelProperty =
        BindableProperty.Create(nameof(MediumAccessibilityLabel), typeof(string), typeof(MediumView));

    public string MediumAccessibilityLabel
    {
        get => (string)GetValue(MediumAccessibilityLabelProperty);
        set => SetValue(MediumAccessibilityLabelProperty, value);
    }

    /// <summary>
    /// AccessibilityTitle has no bindable property of its own, so without this notice bindings to
    /// it would keep showing the text from before Title or MethodName changed.
    /// </summary>
    private static void CustomPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is MediumView view)
            view.OnPropertyChanged(nameof(AccessibilityTitle));
    }
    
    /// <summary>
    /// Defaults to an empty string, while MethodName has no default and starts as null.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        nameof(Title),
        typeof(string),
        typeof(MediumView),
        string.Empty,
        propertyChanged: CustomPropertyChanged);

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }
    
    /// <summary>
    /// Fixed at true, with no setter and no change notice.
    /// </summary>
    public bool UseOutlinedIcons => true;
    /// <summary>
    /// Joins the title and method name with a comma, so Title "Savings" and MethodName "Transfer"
    /// give "Savings, Transfer", and a null MethodName gives "Savings, ".
    /// </summary>
    public string AccessibilityTitle => $"{Title}, {MethodName}";
    public MediumView()
    {
        InitializeComponent();
    }
}
