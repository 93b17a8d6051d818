/*
 * A tappable control that passes taps to a bindable Command and changes its own opacity in
 * response to two bindable flags. Setting IsLoading or IsScrolling to true runs that flag's fade
 * (to opacity 0 or 0.3), and setting either back to false fades it to full opacity. The
 * constructor attaches a tap recognizer whose handler reads Command at tap time, so the command
 * can be bound or replaced at any point after construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.DesignSystem.Forms.Animations;

namespace Galrivan.ObbeZo.App.Forms.Controls;

[ExcludeFromCodeCoverage]
public partial class DeclarationButton
{
    private const double FullyVisibleOpacity = 1;
    private const double InvisibleOpacity = 0;
    /// <summary>
    /// Target opacity while IsScrolling is true.
    /// </summary>
    private const double IsScrollingOpacity = 0.3;

    /// <summary>
    /// Static fields, so every DeclarationButton shares these three animation objects.
    /// </summary>
    private static readonly FadeToAnimation IsLoadingAnimation = new FadeToAnimation(InvisibleOpacity, 500, 500);
    private static readonly FadeToAnimation ToFullyVisibleAnimation = new FadeToAnimation(FullyVisibleOpacity, 500, 500);
    private static readonly FadeToAnimation IsScrollingAnimation = new FadeToAnimation(IsScrollingOpacity, 0, 500);

    public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(
        nameof(IsLoading),
        typeof(bool),
        typeof(DeclarationButton),
        default(bool),
        BindingMode.TwoWay,
        propertyChanged: (control, oldValue, newValue) => HandleAnimation(control, oldValue, newValue, IsLoadingAnimation));

    public static readonly BindableProperty IsScrollingProperty = BindableProperty.Create(
        nameof(IsScrolling),
        typeof(bool),
        typeof(DeclarationButton),
        default(bool),
        BindingMode.TwoWay,
        propertyChanged: (control, oldValue, newValue) => HandleAnimation(control, oldValue, newValue, IsScrollingAnimation));

    public static readonly BindableProperty CommandProperty = BindableProperty.Create(
        nameof(Command),
        typeof(ICommand),
        typeof(DeclarationButton),
        default(ICommand),
        BindingMode.TwoWay);

    public DeclarationButton()
    {
        InitializeComponent();

        // Taps anywhere on the control reach OnButtonClicked.
        GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(OnButtonClicked),
        });
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public bool IsScrolling
    {
        get => (bool)GetValue(IsScrollingProperty);
        set => SetValue(IsScrollingProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    private static void HandleAnimation(BindableObject control, object oldValue, object newValue, FadeToAnimation fadeAnimation)
    {
        var button = control as DeclarationButton;

        // Only a real change animates, so setting the same value again does nothing.
        if ((bool)oldValue != (bool)newValue)
        {
            // True picks the flag's own fade and false always returns to opacity 1. For example,
            // IsScrolling going from true to false runs ToFullyVisibleAnimation.
            var animation = (bool)newValue ? fadeAnimation : ToFullyVisibleAnimation;
            animation.Animate(button!);
        }
    }

    private void OnButtonClicked(object obj)
    {
        // Runs with a null parameter, and a tap does nothing while Command is unset.
        Command?.Execute(null);
    }
}
