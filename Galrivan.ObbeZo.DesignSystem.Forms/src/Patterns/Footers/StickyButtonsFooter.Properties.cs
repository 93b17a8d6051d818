/*
 * Wraps each bindable property of the footer in a typed get/set pair over GetValue/SetValue, so
 * XAML and code read the same stored values. ShowErrorView, ShowMessageView and the two margins
 * are computed on every read and store nothing. They depend on ErrorLayout, ShowErrorMessage,
 * Spacing and MessageType. Bindings learn about changes to them only because OnPropertyChanged
 * re-raises a notification under their names whenever one of those inputs changes. The internal
 * Build methods hand the message layouts freshly created views, and BuildLoginMessage seeds its
 * template loader with this footer and its name scope.
 */
using Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;
using Microsoft.Maui.Controls.Internals;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

/// <summary>
/// Property wrappers for the bindable properties of StickyButtonsFooter.BindableProperties.xaml.cs,
/// the values the footer's XAML derives from them, and the builders the message layouts call.
/// </summary>
public partial class StickyButtonsFooter
{
    /// <summary>
    /// The Custom value keeps ShowErrorView true even while ShowErrorMessage is false; any other
    /// layout leaves the view to ShowErrorMessage alone.
    /// </summary>
    public ButtonsFooter.FooterErrorLayout ErrorLayout
    {
        get => (ButtonsFooter.FooterErrorLayout)GetValue(ErrorLayoutProperty);
        set => SetValue(ErrorLayoutProperty, value);
    }

    public ButtonsFooter.FooterButtonLayout ButtonLayout
    {
        get => (ButtonsFooter.FooterButtonLayout)GetValue(ButtonLayoutProperty);
        set => SetValue(ButtonLayoutProperty, value);
    }

    /// <summary>
    /// Any value other than the enum's default turns ShowMessageView on.
    /// </summary>
    public FooterMessage MessageType
    {
        get => (FooterMessage)GetValue(MessageTypeProperty);
        set => SetValue(MessageTypeProperty, value);
    }

    public string ErrorMessage
    {
        get => (string)GetValue(ErrorMessageProperty);
        set => SetValue(ErrorMessageProperty, value);
    }

    public bool ShowErrorMessage
    {
        get => (bool)GetValue(ShowErrorMessageProperty);
        set => SetValue(ShowErrorMessageProperty, value);
    }

    /// <summary>
    /// This wrapper is backed by NoContentMessageProperty, so look for that field, not one named
    /// after this property.
    /// </summary>
    public string EmptyButtonsContentMessage
    {
        get => (string)GetValue(NoContentMessageProperty);
        set => SetValue(NoContentMessageProperty, value);
    }

    public string PrimaryButtonText
    {
        get => (string)GetValue(PrimaryButtonTextProperty);
        set => SetValue(PrimaryButtonTextProperty, value);
    }

    public System.Windows.Input.ICommand PrimaryButtonCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(PrimaryButtonCommandProperty);
        set => SetValue(PrimaryButtonCommandProperty, value);
    }

    public ImageSource PrimaryButtonIconSource
    {
        get => (ImageSource)GetValue(PrimaryButtonIconSourceProperty);
        set => SetValue(PrimaryButtonIconSourceProperty, value);
    }

    public IconLocation PrimaryButtonIconLocation
    {
        get => (IconLocation)GetValue(PrimaryButtonIconLocationProperty);
        set => SetValue(PrimaryButtonIconLocationProperty, value);
    }

    public bool PrimaryButtonIsVisible
    {
        get => (bool)GetValue(PrimaryButtonIsVisibleProperty);
        set => SetValue(PrimaryButtonIsVisibleProperty, value);
    }

    public string SecondaryButtonText
    {
        get => (string)GetValue(SecondaryButtonTextProperty);
        set => SetValue(SecondaryButtonTextProperty, value);
    }

    public string SecondSecondaryButtonText
    {
        get => (string)GetValue(SecondSecondaryButtonTextProperty);
        set => SetValue(SecondSecondaryButtonTextProperty, value);
    }

    public System.Windows.Input.ICommand SecondaryButtonCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(SecondaryButtonCommandProperty);
        set => SetValue(SecondaryButtonCommandProperty, value);
    }

    public System.Windows.Input.ICommand SecondSecondaryButtonCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(SecondSecondaryButtonCommandProperty);
        set => SetValue(SecondSecondaryButtonCommandProperty, value);
    }

    public ImageSource SecondaryButtonIconSource
    {
        get => (ImageSource)GetValue(SecondaryButtonIconSourceProperty);
        set => SetValue(SecondaryButtonIconSourceProperty, value);
    }

    public ImageSource SecondSecondaryButtonIconSource
    {
        get => (ImageSource)GetValue(SecondSecondaryButtonIconSourceProperty);
        set => SetValue(SecondSecondaryButtonIconSourceProperty, value);
    }

    public IconLocation SecondaryButtonIconLocation
    {
        get => (IconLocation)GetValue(SecondaryButtonIconLocationProperty);
        set => SetValue(SecondaryButtonIconLocationProperty, value);
    }

    public IconLocation SecondSecondaryButtonIconLocation
    {
        get => (IconLocation)GetValue(SecondSecondaryButtonIconLocationProperty);
        set => SetValue(SecondSecondaryButtonIconLocationProperty, value);
    }

    public bool SecondaryButtonIsVisible
    {
        get => (bool)GetValue(SecondaryButtonIsVisibleProperty);
        set => SetValue(SecondaryButtonIsVisibleProperty, value);
    }

    public bool SecondSecondaryButtonIsVisible
    {
        get => (bool)GetValue(SecondSecondaryButtonIsVisibleProperty);
        set => SetValue(SecondSecondaryButtonIsVisibleProperty, value);
    }

    public System.Windows.Input.ICommand SignInCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(SignInCommandProperty);
        set => SetValue(SignInCommandProperty, value);
    }

    public int PageIndicatorCount
    {
        get => (int)GetValue(PageIndicatorCountProperty);
        set => SetValue(PageIndicatorCountProperty, value);
    }

    public int PageIndicatorPosition
    {
        get => (int)GetValue(PageIndicatorPositionProperty);
        set => SetValue(PageIndicatorPositionProperty, value);
    }

    public Microsoft.Maui.Controls.Style ErrorMessageStyle
    {
        get => (Microsoft.Maui.Controls.Style)GetValue(ErrorMessageStyleProperty);
        set => SetValue(ErrorMessageStyleProperty, value);
    }

    public IView CustomButtonContent
    {
        get => (IView)GetValue(CustomButtonContentProperty);
        set => SetValue(CustomButtonContentProperty, value);
    }

    public IView CustomMessageContent
    {
        get => (IView)GetValue(CustomMessageContentProperty);
        set => SetValue(CustomMessageContentProperty, value);
    }

    public IView CustomErrorContent
    {
        get => (IView)GetValue(CustomErrorContentProperty);
        set => SetValue(CustomErrorContentProperty, value);
    }

    public string CustomWaitMessage
    {
        get => (string)GetValue(CustomWaitMessageProperty);
        set => SetValue(CustomWaitMessageProperty, value);
    }

    /// <summary>
    /// Read here only by ErrorViewMargin, where it becomes the bottom gap under the error view
    /// while ShowErrorMessage is true.
    /// </summary>
    public int Spacing
    {
        get => (int)GetValue(SpacingProperty);
        set => SetValue(SpacingProperty, value);
    }

    public string LabelText
    {
        get => (string)GetValue(LabelTextProperty);
        set => SetValue(LabelTextProperty, value);
    }

    public bool LabelIsVisible
    {
        get => (bool)GetValue(LabelIsVisibleProperty);
        set => SetValue(LabelIsVisibleProperty, value);
    }

    /// <summary>A custom error view is always there; its own views show or hide themselves.</summary>
    public bool ShowErrorView => ShowErrorMessage || ErrorLayout == ButtonsFooter.FooterErrorLayout.Custom;

    /// <summary>
    /// An unset MessageType, the enum's zero member, hides the message view; every other member
    /// shows it.
    /// </summary>
    public bool ShowMessageView => MessageType != default;

    /// <summary>
    /// With Spacing 16 and ShowErrorMessage true this yields Thickness(0, 0, 0, 16); with
    /// ShowErrorMessage false it is all zero whatever Spacing holds.
    /// </summary>
    public Thickness ErrorViewMargin => new(0, 0, 0, ShowErrorMessage ? Spacing : 0);

    /// <summary>
    /// Constant zero, so no property change ever needs to announce it.
    /// </summary>
    public Thickness ButtonViewMargin => new(0);

    /// <summary>
    /// The base call goes first so the changed property itself is announced before the values
    /// derived from it. The nested OnPropertyChanged calls re-enter this override with a derived
    /// name, which matches neither branch, so the chain stops after one level. A derived property
    /// whose inputs change must be added to these name lists, or bindings to it keep a stale value.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName is nameof(ShowErrorMessage) or nameof(Spacing) or nameof(ErrorLayout))
        {
            OnPropertyChanged(nameof(ShowErrorView));
            OnPropertyChanged(nameof(ErrorViewMargin));
        }
        else if (propertyName == nameof(MessageType))
        {
            OnPropertyChanged(nameof(ShowMessageView));
        }
    }

    internal View BuildWaitMessage() => CreateWaitMessageView();

    internal View BuildPageIndicator() => CreatePageIndicator();

    internal View BuildLoginMessage()
    {
        // The loader gets this footer as its only parent value and the footer's own name scope as
        // _scope0; _scope2 and _scope22 are left null here. The cast to NameScope fails with
        // InvalidCastException if the footer's scope is some other INameScope, and the same holds
        // for the View cast if the loaded object is not a View.
        return (View)new cn { parentValues = new object[] { this }, _scope0 = (NameScope)NameScope.GetNameScope(this) }.LoadDataTemplate();
    }

    /// <summary>
    /// The name scopes and parents the template builders below search, outermost last.
    /// </summary>
    private sealed partial class ch
    {
        /// <summary>
        /// Both scopes start null and parentValues starts as an empty array until a caller fills
        /// them.
        /// </summary>
        internal NameScope _scope0, _scope2, _scope10;
        internal object[] parentValues = Array.Empty<object>();
    }

    private sealed partial class ci
    {
        /// <summary>
        /// Starts with every scope null; nothing in this part of the class assigns them.
        /// </summary>
        internal NameScope _scope0, _scope2, _scope12;
    }

    private sealed partial class cl
    {
    }

    private sealed partial class cn
    {
        /// <summary>
        /// BuildLoginMessage sets only _scope0 and parentValues on new instances.
        /// </summary>
        internal NameScope _scope0, _scope2, _scope22;
        internal object[] parentValues = Array.Empty<object>();
    }
}
