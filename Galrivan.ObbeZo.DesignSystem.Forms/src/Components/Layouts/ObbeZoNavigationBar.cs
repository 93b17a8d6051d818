/*
 * Builds a three-column page header in code and keeps it in step with its bindable properties. The
 * constructor wires each child to the bar itself or to State through bindings, so later property
 * changes reach the views without extra code. A style change swaps the behaviour held by State,
 * and a change of ScrollBehaviorProgress hands the title label and back button to that behaviour
 * only when the value crosses zero.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.NavigationBarStyles;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

/// <summary>
/// Page header with an optional back button, the title and an optional cancel button. The style
/// picks the behaviour that reacts when ScrollBehaviorProgress leaves or returns to the top.
/// </summary>
public class ObbeZoNavigationBar : ContentView
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ObbeZoNavigationBar));
    public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create(nameof(HasBackButton), typeof(bool), typeof(ObbeZoNavigationBar));
    public static readonly BindableProperty HasCancelButtonProperty = BindableProperty.Create(nameof(HasCancelButton), typeof(bool), typeof(ObbeZoNavigationBar));
    public static readonly BindableProperty NavigationBarStyleProperty = BindableProperty.Create(nameof(NavigationBarStyle), typeof(NavigationBarStyle), typeof(ObbeZoNavigationBar), NavigationBarStyle.Default, propertyChanged: OnNavigationBarStyleChanged);
    public static readonly BindableProperty ScrollBehaviorProgressProperty = BindableProperty.Create(nameof(ScrollBehaviorProgress), typeof(double), typeof(ObbeZoNavigationBar), 0d, propertyChanged: OnScrollBehaviorProgressChanged);
    public static readonly BindableProperty CancelButtonCommandProperty = BindableProperty.Create(nameof(CancelButtonCommand), typeof(ICommand), typeof(ObbeZoNavigationBar));

    /// <summary>
    /// Holds only the title label and back button, the two views a scroll behaviour receives; the
    /// cancel button and separator are not passed on.
    /// </summary>
    private readonly NavigationBarControls _controls;

    public ObbeZoNavigationBar()
    {
        // State is created first because the title and separator bindings below use it as their
        // source. The lambda reads NavigationBarStyle each time it runs, so it reflects the
        // current style, not the one at construction.
        State = new NavigationBarState(() => NavigationBarStyle == NavigationBarStyle.Container);

        var backButton = new Button { ImageSource = "arrow_left_outline_regular.png", BackgroundColor = Colors.Transparent };
        SemanticProperties.SetDescription(backButton, AppResources.Accessibility_Button);
        // These bindings name source: this, so the views follow the bar's own properties and
        // ignore whatever BindingContext the page gives the bar.
        backButton.SetBinding(IsVisibleProperty, new Binding(nameof(HasBackButton), source: this));
        // Pops the top page off the navigation stack reached through this view.
        backButton.Command = new Command(async () => await Navigation.PopAsync());

        var titleLabel = new Label { StyleClass = new List<string> { "LabelTitleFontSize", "LabelBoldEuclidCircularB" }, VerticalOptions = LayoutOptions.Center };
        titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        titleLabel.SetBinding(IsVisibleProperty, new Binding(nameof(NavigationBarState.ShowTitle), source: State));
        Grid.SetColumn(titleLabel, 1);

        var cancelButton = new Button { Text = AppResources.Cancel, BackgroundColor = Colors.Transparent };
        cancelButton.SetBinding(IsVisibleProperty, new Binding(nameof(HasCancelButton), source: this));
        cancelButton.SetBinding(Button.CommandProperty, new Binding(nameof(CancelButtonCommand), source: this));
        Grid.SetColumn(cancelButton, 2);

        var separator = new BoxView { HeightRequest = 1, VerticalOptions = LayoutOptions.End };
        // The line shows while HideSeparator is false; its height of 1 and End alignment put it
        // along the bottom edge across all three columns.
        separator.SetBinding(IsVisibleProperty, new Binding(nameof(NavigationBarState.HideSeparator), source: State, converter: new Converters.InverseBoolConverter()));
        Grid.SetColumnSpan(separator, 3);

        _controls = new NavigationBarControls(titleLabel, backButton);
        // The back and cancel buttons size to their content and the title takes the rest; the
        // separator shares the single row and overlaps them at the bottom.
        Content = new Grid
        {
            Padding = new Thickness(8, 0),
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
            Children = { backButton, titleLabel, cancelButton, separator }
        };
    }

    public NavigationBarState State { get; }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public bool HasBackButton
    {
        get => (bool)GetValue(HasBackButtonProperty);
        set => SetValue(HasBackButtonProperty, value);
    }

    public bool HasCancelButton
    {
        get => (bool)GetValue(HasCancelButtonProperty);
        set => SetValue(HasCancelButtonProperty, value);
    }

    public NavigationBarStyle NavigationBarStyle
    {
        get => (NavigationBarStyle)GetValue(NavigationBarStyleProperty);
        set => SetValue(NavigationBarStyleProperty, value);
    }

    public double ScrollBehaviorProgress
    {
        get => (double)GetValue(ScrollBehaviorProgressProperty);
        set => SetValue(ScrollBehaviorProgressProperty, value);
    }

    public ICommand CancelButtonCommand
    {
        get => (ICommand)GetValue(CancelButtonCommandProperty);
        set => SetValue(CancelButtonCommandProperty, value);
    }

    private static void OnNavigationBarStyleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var bar = (ObbeZoNavigationBar)bindable;
        // Three behaviours cover eight styles: ModalWithCancelButton gets the modal one, Large and
        // Collapsible the sub-page one, and every other style, Container included, the main-page
        // one. The callback runs only when the value changes, so a bar left at Default never
        // reaches this switch.
        bar.State.WithBehavior((NavigationBarStyle)newValue switch
        {
            NavigationBarStyle.ModalWithCancelButton => new ModalPageNavigationBar(),
            NavigationBarStyle.Large or NavigationBarStyle.Collapsible => new SubPageNavigationBar(),
            _ => new MainPageNavigationBar()
        });
    }

    /// <summary>
    /// Only crossing the top edge informs the behaviour, not every scrolled pixel.
    /// </summary>
    private static void OnScrollBehaviorProgressChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var bar = (ObbeZoNavigationBar)bindable;
        // Zero and below count as the top, so overscroll stays at the top. Example: 0 to 12 calls
        // OnDepartureFromTopOfPage, 12 to 40 calls nothing, 40 to -3 calls OnTopOfPageReached.
        bool wasAtTop = (double)oldValue <= 0, isAtTop = (double)newValue <= 0;
        if (wasAtTop && !isAtTop)
        {
            bar.State.Behavior.OnDepartureFromTopOfPage(bar._controls);
        }
        else if (!wasAtTop && isAtTop)
        {
            bar.State.Behavior.OnTopOfPageReached(bar._controls);
        }
    }
}
