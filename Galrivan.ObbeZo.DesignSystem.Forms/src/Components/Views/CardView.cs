/*
 * Builds a tappable card from an icon and a host view inside a padded border. The ContentProperty
 * attribute sends content written between the card's XAML tags into CardContent instead of
 * Content, so the icon and border remain; a change to CardContent moves the view into the host in
 * the right column. Icon look and size and the tap's command and parameter bind to the card's own
 * properties.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Views;

/// <summary>
/// Tappable card: an icon beside the content given in XAML.
/// </summary>
[ContentProperty(nameof(CardContent))]
public class CardView : ContentView
{
    public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(CardView));
    public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(CardView));
    public static readonly BindableProperty IconWidthProperty = BindableProperty.Create(nameof(IconWidth), typeof(double), typeof(CardView), 28d);
    public static readonly BindableProperty IconHeightProperty = BindableProperty.Create(nameof(IconHeight), typeof(double), typeof(CardView), 28d);
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CardView));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CardView));
    /// <summary>
    /// The new view replaces the host's content; null leaves the right column empty.
    /// </summary>
    public static readonly BindableProperty CardContentProperty = BindableProperty.Create(nameof(CardContent), typeof(View), typeof(CardView), propertyChanged: (b, _, n) => ((CardView)b)._contentHost.Content = (View)n);

    /// <summary>
    /// Fixed child of the grid; CardContent swaps only what it holds, so the layout around it stays
    /// the same.
    /// </summary>
    private readonly ContentView _contentHost = new();

    public CardView()
    {
        var icon = new ObbeZoImage();
        icon.SetBinding(Image.SourceProperty, new Binding(nameof(IconSource), source: this));
        icon.SetBinding(ObbeZoImage.ColorProperty, new Binding(nameof(IconColor), source: this));
        // The icon's size requests follow IconWidth and IconHeight, 28 by 28 unless set.
        icon.SetBinding(WidthRequestProperty, new Binding(nameof(IconWidth), source: this));
        icon.SetBinding(HeightRequestProperty, new Binding(nameof(IconHeight), source: this));
        Grid.SetColumn(_contentHost, 1);

        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        // CommandParameter goes to Command on a tap anywhere on the card, border and padding
        // included.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        GestureRecognizers.Add(tap);

        // 16 of padding inside the border and 16 between icon and content; the icon column sizes
        // to the icon and the content takes the rest.
        Content = new Border
        {
            Padding = new Thickness(16),
            Content = new Grid
            {
                ColumnSpacing = 16,
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)),
                Children = { icon, _contentHost }
            }
        };
    }

    public ImageSource IconSource { get => (ImageSource)GetValue(IconSourceProperty); set => SetValue(IconSourceProperty, value); }
    public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }
    public double IconWidth { get => (double)GetValue(IconWidthProperty); set => SetValue(IconWidthProperty, value); }
    public double IconHeight { get => (double)GetValue(IconHeightProperty); set => SetValue(IconHeightProperty, value); }
    public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    public View CardContent { get => (View)GetValue(CardContentProperty); set => SetValue(CardContentProperty, value); }
}
