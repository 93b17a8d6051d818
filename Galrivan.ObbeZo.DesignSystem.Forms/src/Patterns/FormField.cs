/*
 * Builds a labelled form row once, in the constructor, and gives each child a binding back to this
 * control's own properties with source: this. Those bindings therefore work whatever
 * BindingContext the page supplies. The input view is not placed in Content directly. The
 * ContentProperty attribute sends XAML child elements to InputContent, whose change callback moves
 * the view into a private host that sits inside the fixed layout. The counter text is computed on
 * read, and a shared callback announces it whenever either counter number changes.
 */
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns;

/// <summary>
/// Form row: the label, the input given as InputContent, an optional character counter and the
/// validation message below it.
/// </summary>
[ContentProperty(nameof(InputContent))]
public class FormField : ContentView
{
    public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(FormField));
    /// <summary>
    /// Assigning Content of the whole control would replace the label, counter and message. The
    /// callback therefore puts the new view, or null to clear it, into _inputHost only.
    /// </summary>
    public static readonly BindableProperty InputContentProperty = BindableProperty.Create(nameof(InputContent), typeof(View), typeof(FormField), propertyChanged: (b, _, n) => ((FormField)b)._inputHost.Content = (View)n);
    public static readonly BindableProperty ShowValidationMessageProperty = BindableProperty.Create(nameof(ShowValidationMessage), typeof(bool), typeof(FormField));
    public static readonly BindableProperty ValidationMessageProperty = BindableProperty.Create(nameof(ValidationMessage), typeof(string), typeof(FormField));
    public static readonly BindableProperty ShowCharacterCounterProperty = BindableProperty.Create(nameof(ShowCharacterCounter), typeof(bool), typeof(FormField));
    /// <summary>
    /// Length and maximum share OnCounterChanged because CharacterCounterText reads both.
    /// </summary>
    public static readonly BindableProperty CharacterCounterLengthProperty = BindableProperty.Create(nameof(CharacterCounterLength), typeof(int), typeof(FormField), propertyChanged: OnCounterChanged);
    public static readonly BindableProperty CharacterCounterMaxLengthProperty = BindableProperty.Create(nameof(CharacterCounterMaxLength), typeof(int), typeof(FormField), propertyChanged: OnCounterChanged);
    public static readonly BindableProperty ShowInfoButtonProperty = BindableProperty.Create(nameof(ShowInfoButton), typeof(bool), typeof(FormField));
    public static readonly BindableProperty InfoButtonTextProperty = BindableProperty.Create(nameof(InfoButtonText), typeof(string), typeof(FormField));
    public static readonly BindableProperty HighlightInfoButtonProperty = BindableProperty.Create(nameof(HighlightInfoButton), typeof(bool), typeof(FormField));
    public static readonly BindableProperty IsMultilineProperty = BindableProperty.Create(nameof(IsMultiline), typeof(bool), typeof(FormField));
    /// <summary>
    /// Defaults to true, so a field counts as required unless a page sets it to false.
    /// </summary>
    public static readonly BindableProperty IsRequiredProperty = BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(FormField), true);

    /// <summary>
    /// The host is created in the field initializer, before the constructor body runs. Because the
    /// field is readonly it is the same instance the layout holds, so the InputContent callback
    /// always writes into the view on screen.
    /// </summary>
    private readonly ContentView _inputHost = new();

    public FormField()
    {
        var label = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        label.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Binding(nameof(Label), source: this));

        // Sits in the Auto column to the right of the star-sized label column, so the label takes
        // whatever width the button leaves.
        var infoButton = new Components.Buttons.ObbeZoIconButton { HorizontalOptions = LayoutOptions.End };
        infoButton.SetBinding(Button.TextProperty, new Binding(nameof(InfoButtonText), source: this));
        infoButton.SetBinding(IsVisibleProperty, new Binding(nameof(ShowInfoButton), source: this));
        infoButton.SetBinding(Components.Buttons.ObbeZoIconButton.HighlightButtonProperty, new Binding(nameof(HighlightInfoButton), source: this));
        // The button's click is re-raised as InfoButtonTapped with this field as sender; with no
        // subscribers the null-conditional call does nothing.
        infoButton.Clicked += (_, e) => InfoButtonTapped?.Invoke(this, e);
        Grid.SetColumn(infoButton, 1);

        var counter = new Label { HorizontalOptions = LayoutOptions.End, StyleClass = new List<string> { "LabelSmallFontSize" } };
        // CharacterCounterText is a plain computed property, so this binding only refreshes when
        // OnCounterChanged raises its name.
        counter.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Binding(nameof(CharacterCounterText), source: this));
        counter.SetBinding(IsVisibleProperty, new Binding(nameof(ShowCharacterCounter), source: this));

        var message = new Message { Margin = new Thickness(0) };
        message.SetBinding(Message.TextProperty, new Binding(nameof(ValidationMessage), source: this));
        message.SetBinding(IsVisibleProperty, new Binding(nameof(ShowValidationMessage), source: this));
        // The style is a dynamic resource, so it is looked up in the resource dictionaries at run
        // time and follows that key if the resource is replaced.
        message.SetDynamicResource(StyleProperty, "ObbeZoMessageInlineErrorRedOrGreyBackground");

        // Rows run header, input, counter, message, with 8 units between visible rows; hidden
        // counter or message rows take no space.
        Content = new VerticalStackLayout
        {
            Spacing = 8,
            Children =
            {
                new Grid { ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)), Children = { label, infoButton } },
                _inputHost,
                counter,
                message
            }
        };
    }

    public event EventHandler InfoButtonTapped;

    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public View InputContent
    {
        get => (View)GetValue(InputContentProperty);
        set => SetValue(InputContentProperty, value);
    }

    public bool ShowValidationMessage
    {
        get => (bool)GetValue(ShowValidationMessageProperty);
        set => SetValue(ShowValidationMessageProperty, value);
    }

    public string ValidationMessage
    {
        get => (string)GetValue(ValidationMessageProperty);
        set => SetValue(ValidationMessageProperty, value);
    }

    public bool ShowCharacterCounter
    {
        get => (bool)GetValue(ShowCharacterCounterProperty);
        set => SetValue(ShowCharacterCounterProperty, value);
    }

    public int CharacterCounterLength
    {
        get => (int)GetValue(CharacterCounterLengthProperty);
        set => SetValue(CharacterCounterLengthProperty, value);
    }

    public int CharacterCounterMaxLength
    {
        get => (int)GetValue(CharacterCounterMaxLengthProperty);
        set => SetValue(CharacterCounterMaxLengthProperty, value);
    }

    /// <summary>
    /// For example "12/25".
    /// </summary>
    public string CharacterCounterText => $"{CharacterCounterLength}/{CharacterCounterMaxLength}";

    public bool ShowInfoButton
    {
        get => (bool)GetValue(ShowInfoButtonProperty);
        set => SetValue(ShowInfoButtonProperty, value);
    }

    public string InfoButtonText
    {
        get => (string)GetValue(InfoButtonTextProperty);
        set => SetValue(InfoButtonTextProperty, value);
    }

    public bool HighlightInfoButton
    {
        get => (bool)GetValue(HighlightInfoButtonProperty);
        set => SetValue(HighlightInfoButtonProperty, value);
    }

    public bool IsMultiline
    {
        get => (bool)GetValue(IsMultilineProperty);
        set => SetValue(IsMultilineProperty, value);
    }

    public bool IsRequired
    {
        get => (bool)GetValue(IsRequiredProperty);
        set => SetValue(IsRequiredProperty, value);
    }

    /// <summary>
    /// Called for both CharacterCounterLength and CharacterCounterMaxLength. It announces the
    /// derived text, so setting the length from 12 to 13 with a maximum of 25 makes the counter
    /// label re-read "13/25".
    /// </summary>
    private static void OnCounterChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((FormField)bindable).OnPropertyChanged(nameof(CharacterCounterText));
    }
}
