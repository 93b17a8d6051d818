/*
 * Adds the bindable properties that pick and fill a Message's layout, and rebuilds the Message's
 * content when the round-image layout is chosen. The new views bind back to the Message's Title,
 * Text, TextColor and LayoutImageSource, so later changes to those values still show.
 */
using Microsoft.Maui.Controls.Shapes;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;

public partial class Message
{
    public static readonly BindableProperty LayoutStyleProperty =
            BindableProperty.Create(nameof(LayoutStyle), typeof(MessageLayout), typeof(Message), MessageLayout.Default, propertyChanged: OnLayoutStyleChanged);

    public static readonly BindableProperty MessageTypeProperty =
            BindableProperty.Create(nameof(MessageType), typeof(MessageType), typeof(Message), MessageType.Info);

    public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(Message), null);

    public static readonly BindableProperty LayoutImageSourceProperty =
            BindableProperty.Create(nameof(LayoutImageSource), typeof(ImageSource), typeof(Message), null);

    public MessageLayout LayoutStyle
    {
        get => (MessageLayout)GetValue(LayoutStyleProperty);
        set => SetValue(LayoutStyleProperty, value);
    }

    public MessageType MessageType
    {
        get => (MessageType)GetValue(MessageTypeProperty);
        set => SetValue(MessageTypeProperty, value);
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public ImageSource LayoutImageSource
    {
        get => (ImageSource)GetValue(LayoutImageSourceProperty);
        set => SetValue(LayoutImageSourceProperty, value);
    }

    /// <summary>
    /// The round-image layout replaces the icon-and-text grid with the image beside the title and text.
    /// </summary>
    private static void OnLayoutStyleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // The callback fires only on a change of LayoutStyle; any layout other than
        // RoundImageWithTitleAndText returns at once and leaves Content as it is.
        if (bindable is not Message message || (MessageLayout)newValue != MessageLayout.RoundImageWithTitleAndText)
        {
            return;
        }

        // The ellipse centred at (24, 24) with both radii 24 exactly fills the 48 by 48 box,
        // cutting the image to a circle.
        var image = new ObbeZoImage { WidthRequest = 48, HeightRequest = 48, VerticalOptions = LayoutOptions.Start, Clip = new EllipseGeometry(new Point(24, 24), 24, 24) };
        image.SetBinding(Image.SourceProperty, new Binding(nameof(LayoutImageSource), source: message));
        var title = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: message));
        // Title and text both take their colour from the Message's TextColor.
        title.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: message));
        var text = new Label { StyleClass = new List<string> { "LabelMediumFontSize" } };
        text.SetBinding(Label.FormattedTextProperty, new Binding(nameof(Text), source: message));
        text.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: message));
        var texts = new VerticalStackLayout { Spacing = 4, Children = { title, text } };
        Grid.SetColumn(texts, 1);
        // Replaces Content wholesale: the image sits in an Auto column and the title and text
        // stack fills the Star column, 12 apart; each qualifying change builds a fresh set of
        // views.
        message.Content = new Grid
        {
            ColumnSpacing = 12,
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)),
            Children = { image, texts }
        };
    }
}
