/*
 * Registers the bindable properties of a sticky footer that can hold up to three buttons (primary,
 * secondary and a second secondary), an error or custom message area, a page indicator and a
 * label, so that pages and styles can set them from XAML or bindings. Each property is a static
 * BindableProperty owned by StickyButtonsFooter. Every registration here uses BindingMode.TwoWay
 * as its default mode, so a binding that names no mode also pushes values set on the control back
 * to its source. Defaults come from the Create calls: the error layout starts as CardView and
 * spacing as 16, the three button visibility flags start as true and the label visibility flag as
 * false, while most of the others start at null.
 */
using Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

public partial class StickyButtonsFooter : ContentView
{
    /// <summary>
    /// The error layout type and its CardView value come from ButtonsFooter, so this footer uses
    /// the same layout choices; when nothing sets it, the value reads CardView.
    /// </summary>
    public static readonly BindableProperty ErrorLayoutProperty = BindableProperty.Create(nameof(ErrorLayout), typeof(ButtonsFooter.FooterErrorLayout), typeof(StickyButtonsFooter), ButtonsFooter.FooterErrorLayout.CardView, BindingMode.TwoWay);
    public static readonly BindableProperty ButtonLayoutProperty = BindableProperty.Create(nameof(ButtonLayout), typeof(ButtonsFooter.FooterButtonLayout), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty MessageTypeProperty = BindableProperty.Create(nameof(MessageType), typeof(FooterMessage), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty ShowErrorMessageProperty = BindableProperty.Create(nameof(ShowErrorMessage), typeof(bool), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    /// <summary>
    /// Registered under the name EmptyButtonsContentMessage, not NoContentMessage, so property
    /// change notifications raised for it carry EmptyButtonsContentMessage as the property name.
    /// </summary>
    public static readonly BindableProperty NoContentMessageProperty = BindableProperty.Create(nameof(EmptyButtonsContentMessage), typeof(string), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty PrimaryButtonTextProperty = BindableProperty.Create(nameof(PrimaryButtonText), typeof(string), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    /// <summary>
    /// Commands are typed as System.Windows.Input.ICommand, so any implementation of that
    /// interface, such as MAUI's Command, can be bound here.
    /// </summary>
    public static readonly BindableProperty PrimaryButtonCommandProperty = BindableProperty.Create(nameof(PrimaryButtonCommand), typeof(System.Windows.Input.ICommand), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty PrimaryButtonIconSourceProperty = BindableProperty.Create(nameof(PrimaryButtonIconSource), typeof(ImageSource), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty PrimaryButtonIconLocationProperty = BindableProperty.Create(nameof(PrimaryButtonIconLocation), typeof(IconLocation), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    /// <summary>
    /// Each of the three button slots (primary, secondary and second secondary) has its own text,
    /// command, icon source, icon location and visibility property. Only the visibility properties
    /// have a non-null default, and all three default to true.
    /// </summary>
    public static readonly BindableProperty PrimaryButtonIsVisibleProperty = BindableProperty.Create(nameof(PrimaryButtonIsVisible), typeof(bool), typeof(StickyButtonsFooter), true, BindingMode.TwoWay);
    public static readonly BindableProperty SecondaryButtonTextProperty = BindableProperty.Create(nameof(SecondaryButtonText), typeof(string), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty SecondSecondaryButtonTextProperty = BindableProperty.Create(nameof(SecondSecondaryButtonText), typeof(string), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty SecondaryButtonCommandProperty = BindableProperty.Create(nameof(SecondaryButtonCommand), typeof(System.Windows.Input.ICommand), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty SecondSecondaryButtonCommandProperty = BindableProperty.Create(nameof(SecondSecondaryButtonCommand), typeof(System.Windows.Input.ICommand), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty SecondaryButtonIconSourceProperty = BindableProperty.Create(nameof(SecondaryButtonIconSource), typeof(ImageSource), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty SecondSecondaryButtonIconSourceProperty = BindableProperty.Create(nameof(SecondSecondaryButtonIconSource), typeof(ImageSource), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty SecondaryButtonIconLocationProperty = BindableProperty.Create(nameof(SecondaryButtonIconLocation), typeof(IconLocation), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty SecondSecondaryButtonIconLocationProperty = BindableProperty.Create(nameof(SecondSecondaryButtonIconLocation), typeof(IconLocation), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty SecondaryButtonIsVisibleProperty = BindableProperty.Create(nameof(SecondaryButtonIsVisible), typeof(bool), typeof(StickyButtonsFooter), true, BindingMode.TwoWay);
    public static readonly BindableProperty SecondSecondaryButtonIsVisibleProperty = BindableProperty.Create(nameof(SecondSecondaryButtonIsVisible), typeof(bool), typeof(StickyButtonsFooter), true, BindingMode.TwoWay);
    public static readonly BindableProperty SignInCommandProperty = BindableProperty.Create(nameof(SignInCommand), typeof(System.Windows.Input.ICommand), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    /// <summary>
    /// With the default TwoWay mode, a change to count or position made on the control, for example
    /// moving the position from 0 to 1, flows back to a bound view-model property even when the
    /// binding does not ask for it.
    /// </summary>
    public static readonly BindableProperty PageIndicatorCountProperty = BindableProperty.Create(nameof(PageIndicatorCount), typeof(int), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty PageIndicatorPositionProperty = BindableProperty.Create(nameof(PageIndicatorPosition), typeof(int), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty ErrorMessageStyleProperty = BindableProperty.Create(nameof(ErrorMessageStyle), typeof(Microsoft.Maui.Controls.Style), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);

    // Contents
    public static readonly BindableProperty CustomButtonContentProperty = BindableProperty.Create(nameof(CustomButtonContent), typeof(IView), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    /// <summary>
    /// The three custom content properties accept any IView, so a page can supply its own view for
    /// the button, message or error area.
    /// </summary>
    public static readonly BindableProperty CustomMessageContentProperty = BindableProperty.Create(nameof(CustomMessageContent), typeof(IView), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty CustomErrorContentProperty = BindableProperty.Create(nameof(CustomErrorContent), typeof(IView), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    public static readonly BindableProperty CustomWaitMessageProperty = BindableProperty.Create(nameof(CustomWaitMessage), typeof(string), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    /// <summary>
    /// Spacing is typed int with a default of 16, so reading it returns 16 until a binding, style
    /// or setter changes it.
    /// </summary>
    public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(int), typeof(StickyButtonsFooter), 16, BindingMode.TwoWay);
    public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(StickyButtonsFooter), null, BindingMode.TwoWay);
    /// <summary>
    /// LabelIsVisible starts false, the opposite of the three button visibility flags, so a page
    /// must set it to true to turn this flag on.
    /// </summary>
    public static readonly BindableProperty LabelIsVisibleProperty = BindableProperty.Create(nameof(LabelIsVisible), typeof(bool), typeof(StickyButtonsFooter), false, BindingMode.TwoWay);
}
