/*
 * A tappable row control that shows an icon, a text, a busy indicator and an optional divider, and
 * runs a command when tapped. Five bindable properties hold its state. The constructor builds the
 * child views once and binds each of them to one of those properties, with the control itself as
 * the binding source. Values set on the item therefore flow straight into the icon, label,
 * indicator, divider and tap recognizer.
 */
using System.Windows.Input;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;

/// <summary>
/// One tappable payment provider row: icon, name, a busy indicator while the provider opens, and
/// an optional divider below.
/// </summary>
public class PaymentProviderListItem : ContentView
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PaymentProviderListItem));
    public static readonly BindableProperty ItemTextProperty = BindableProperty.Create(nameof(ItemText), typeof(string), typeof(PaymentProviderListItem));
    public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(PaymentProviderListItem));
    /// <summary>
    /// Created without a default value, this and DisplayDivider start false, so a new item shows no
    /// spinner and no divider until a caller sets them.
    /// </summary>
    public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(PaymentProviderListItem));
    public static readonly BindableProperty DisplayDividerProperty = BindableProperty.Create(nameof(DisplayDivider), typeof(bool), typeof(PaymentProviderListItem));

    public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public string ItemText { get => (string)GetValue(ItemTextProperty); set => SetValue(ItemTextProperty, value); }
    public ImageSource IconSource { get => (ImageSource)GetValue(IconSourceProperty); set => SetValue(IconSourceProperty, value); }
    public bool IsLoading { get => (bool)GetValue(IsLoadingProperty); set => SetValue(IsLoadingProperty, value); }
    public bool DisplayDivider { get => (bool)GetValue(DisplayDividerProperty); set => SetValue(DisplayDividerProperty, value); }

    public PaymentProviderListItem()
    {
        var icon = new Image { WidthRequest = 32, HeightRequest = 32 };
        // source: this binds to the item's own property rather than to the BindingContext the
        // children inherit, so the row works inside any page's context.
        icon.SetBinding(Image.SourceProperty, new Binding(nameof(IconSource), source: this));
        var label = new Label { VerticalOptions = LayoutOptions.Center };
        label.SetBinding(Label.TextProperty, new Binding(nameof(ItemText), source: this));
        var busy = new ActivityIndicator();
        busy.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsLoading), source: this));
        var divider = new BoxView { HeightRequest = 1 };
        divider.SetBinding(IsVisibleProperty, new Binding(nameof(DisplayDivider), source: this));
        var tap = new TapGestureRecognizer();
        // No CommandParameter is bound, so the command runs with a null parameter.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        // The columns hold a fixed-size icon, a label that takes the remaining width, and an
        // indicator on the right sized to its content. Thickness(0, 12) pads 12 above and below,
        // and nothing at the sides.
        var row = new Grid { ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)), ColumnSpacing = 8, Padding = new Thickness(0, 12) };
        row.Add(icon, 0);
        row.Add(label, 1);
        row.Add(busy, 2);
        // The recognizer sits on the row only, so the padding area is tappable but the divider
        // below it is not.
        row.GestureRecognizers.Add(tap);
        Content = new VerticalStackLayout { Children = { row, divider } };
    }
}
