/*
 * Extends DefaultLayout's stack with two more buttons made by CreateButton, each bound to its own
 * set of five prefixed properties declared here. Both come out secondary because their prefixes
 * are not "Primary", and each hides itself while its text is empty, so a page can show one, both
 * or neither. From the top, the final order is SecondaryTop, SecondaryBottom, the primary button
 * and then the label.
 */
using System.Windows.Input;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Footer with two secondary buttons stacked above the primary button.
/// </summary>
public class VerticalTwoSecondaryButton : DefaultLayout
{
    /// <summary>
    /// The property names must be exactly the prefix plus ButtonText, ButtonCommand, ButtonEnabled,
    /// ButtonIsLoading and ButtonStyle, because CreateButton binds to them by string; renaming one
    /// without its prefix breaks that binding.
    /// </summary>
    public static readonly BindableProperty SecondaryTopButtonTextProperty = BindableProperty.Create(nameof(SecondaryTopButtonText), typeof(string), typeof(VerticalTwoSecondaryButton));
    public static readonly BindableProperty SecondaryTopButtonCommandProperty = BindableProperty.Create(nameof(SecondaryTopButtonCommand), typeof(ICommand), typeof(VerticalTwoSecondaryButton));
    /// <summary>
    /// Enabled defaults to true, as it does for the primary button, so the top button works as soon
    /// as it has text and a command.
    /// </summary>
    public static readonly BindableProperty SecondaryTopButtonEnabledProperty = BindableProperty.Create(nameof(SecondaryTopButtonEnabled), typeof(bool), typeof(VerticalTwoSecondaryButton), true);
    public static readonly BindableProperty SecondaryTopButtonIsLoadingProperty = BindableProperty.Create(nameof(SecondaryTopButtonIsLoading), typeof(bool), typeof(VerticalTwoSecondaryButton));
    public static readonly BindableProperty SecondaryTopButtonStyleProperty = BindableProperty.Create(nameof(SecondaryTopButtonStyle), typeof(Style), typeof(VerticalTwoSecondaryButton));
    public static readonly BindableProperty SecondaryBottomButtonTextProperty = BindableProperty.Create(nameof(SecondaryBottomButtonText), typeof(string), typeof(VerticalTwoSecondaryButton));
    public static readonly BindableProperty SecondaryBottomButtonCommandProperty = BindableProperty.Create(nameof(SecondaryBottomButtonCommand), typeof(ICommand), typeof(VerticalTwoSecondaryButton));
    /// <summary>
    /// The bottom button has its own default of true, set independently, so disabling one secondary
    /// button leaves the other enabled.
    /// </summary>
    public static readonly BindableProperty SecondaryBottomButtonEnabledProperty = BindableProperty.Create(nameof(SecondaryBottomButtonEnabled), typeof(bool), typeof(VerticalTwoSecondaryButton), true);
    public static readonly BindableProperty SecondaryBottomButtonIsLoadingProperty = BindableProperty.Create(nameof(SecondaryBottomButtonIsLoading), typeof(bool), typeof(VerticalTwoSecondaryButton));
    public static readonly BindableProperty SecondaryBottomButtonStyleProperty = BindableProperty.Create(nameof(SecondaryBottomButtonStyle), typeof(Style), typeof(VerticalTwoSecondaryButton));

    public VerticalTwoSecondaryButton()
    {
        // Inserting at index 0 puts the bottom button above the primary button, which
        // DefaultLayout placed at index 0 before this constructor runs.
        Buttons.Children.Insert(0, CreateButton("SecondaryBottom"));
        // Inserted second at the same index, the top button pushes the bottom one down to index 1,
        // giving top, bottom, primary, label; swapping these two lines swaps the buttons on
        // screen.
        Buttons.Children.Insert(0, CreateButton("SecondaryTop"));
    }

    public string SecondaryTopButtonText { get => (string)GetValue(SecondaryTopButtonTextProperty); set => SetValue(SecondaryTopButtonTextProperty, value); }
    public ICommand SecondaryTopButtonCommand { get => (ICommand)GetValue(SecondaryTopButtonCommandProperty); set => SetValue(SecondaryTopButtonCommandProperty, value); }
    public bool SecondaryTopButtonEnabled { get => (bool)GetValue(SecondaryTopButtonEnabledProperty); set => SetValue(SecondaryTopButtonEnabledProperty, value); }
    public bool SecondaryTopButtonIsLoading { get => (bool)GetValue(SecondaryTopButtonIsLoadingProperty); set => SetValue(SecondaryTopButtonIsLoadingProperty, value); }
    public Style SecondaryTopButtonStyle { get => (Style)GetValue(SecondaryTopButtonStyleProperty); set => SetValue(SecondaryTopButtonStyleProperty, value); }
    public string SecondaryBottomButtonText { get => (string)GetValue(SecondaryBottomButtonTextProperty); set => SetValue(SecondaryBottomButtonTextProperty, value); }
    public ICommand SecondaryBottomButtonCommand { get => (ICommand)GetValue(SecondaryBottomButtonCommandProperty); set => SetValue(SecondaryBottomButtonCommandProperty, value); }
    public bool SecondaryBottomButtonEnabled { get => (bool)GetValue(SecondaryBottomButtonEnabledProperty); set => SetValue(SecondaryBottomButtonEnabledProperty, value); }
    public bool SecondaryBottomButtonIsLoading { get => (bool)GetValue(SecondaryBottomButtonIsLoadingProperty); set => SetValue(SecondaryBottomButtonIsLoadingProperty, value); }
    public Style SecondaryBottomButtonStyle { get => (Style)GetValue(SecondaryBottomButtonStyleProperty); set => SetValue(SecondaryBottomButtonStyleProperty, value); }
}
