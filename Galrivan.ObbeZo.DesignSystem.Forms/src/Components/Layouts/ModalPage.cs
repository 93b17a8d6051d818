using System.Collections.ObjectModel;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

/// <summary>
/// Modal page frame: a navigation bar with the page title, the MainContent views below it and the
/// FooterContent views at the bottom. The constructor argument says whether the bar shows a cancel
/// button that closes the modal. Views set directly in a page's XAML go to MainContent.
/// </summary>
[ContentProperty(nameof(MainContent))]
public class ModalPage : ContentPage
{
    public static readonly BindableProperty AlwaysShowBackButtonProperty = BindableProperty.Create(nameof(AlwaysShowBackButton), typeof(bool), typeof(ModalPage), propertyChanged: (b, _, _) => ((ModalPage)b).UpdateBackButton());
    public static readonly BindableProperty ShowSkipButtonProperty = BindableProperty.Create(nameof(ShowSkipButton), typeof(bool), typeof(ModalPage));
    public static readonly BindableProperty SkipButtonTextProperty = BindableProperty.Create(nameof(SkipButtonText), typeof(string), typeof(ModalPage));
    public static readonly BindableProperty SkipButtonCommandProperty = BindableProperty.Create(nameof(SkipButtonCommand), typeof(System.Windows.Input.ICommand), typeof(ModalPage));
    public static readonly BindableProperty HideFooterProperty = BindableProperty.Create(nameof(HideFooter), typeof(bool), typeof(ModalPage), propertyChanged: (b, _, n) => ((ModalPage)b)._footer.IsVisible = !(bool)n);

    private readonly VerticalStackLayout _mainContentHost = new();
    private readonly VerticalStackLayout _footer = new();
    private readonly ObbeZoNavigationBar _navigationBar;

    public ModalPage(bool hasCancelButton)
    {
        NavigationPage.SetHasNavigationBar(this, false);
        _navigationBar = new ObbeZoNavigationBar { HasCancelButton = hasCancelButton, NavigationBarStyle = NavigationBarStyle.ModalWithCancelButton };
        _navigationBar.SetBinding(ObbeZoNavigationBar.TitleProperty, new Binding(nameof(Title), source: this));
        _navigationBar.CancelButtonCommand = new Command(async () => await Navigation.PopModalAsync());
        _navigationBar.Loaded += OnPageTitleLoaded;

        MainContent = Mirror(_mainContentHost);
        FooterContent = Mirror(_footer);

        // The skip button sits where the cancel button would be; the pages that show it have none.
        var skipButton = new Button { HorizontalOptions = LayoutOptions.End, BackgroundColor = Colors.Transparent };
        skipButton.SetBinding(Button.TextProperty, new Binding(nameof(SkipButtonText), source: this));
        skipButton.SetBinding(Button.CommandProperty, new Binding(nameof(SkipButtonCommand), source: this));
        skipButton.SetBinding(IsVisibleProperty, new Binding(nameof(ShowSkipButton), source: this));

        var scrollView = new ScrollView { Content = _mainContentHost };
        Grid.SetRow(scrollView, 1);
        Grid.SetRow(_footer, 2);
        Content = new Grid
        {
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto)),
            Children = { _navigationBar, skipButton, scrollView, _footer }
        };
    }

    public IList<View> MainContent { get; }

    public IList<View> FooterContent { get; }

    public bool AlwaysShowBackButton
    {
        get => (bool)GetValue(AlwaysShowBackButtonProperty);
        set => SetValue(AlwaysShowBackButtonProperty, value);
    }

    public bool ShowSkipButton
    {
        get => (bool)GetValue(ShowSkipButtonProperty);
        set => SetValue(ShowSkipButtonProperty, value);
    }

    public string SkipButtonText
    {
        get => (string)GetValue(SkipButtonTextProperty);
        set => SetValue(SkipButtonTextProperty, value);
    }

    public System.Windows.Input.ICommand SkipButtonCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(SkipButtonCommandProperty);
        set => SetValue(SkipButtonCommandProperty, value);
    }

    public bool HideFooter
    {
        get => (bool)GetValue(HideFooterProperty);
        set => SetValue(HideFooterProperty, value);
    }

    /// <summary>
    /// Runs when the title bar has loaded; screen readers start at the title (of its platform view,
    /// so a title without one has nothing to focus).
    /// </summary>
    public virtual void OnPageTitleLoaded(object sender, EventArgs e)
    {
        if (sender is VisualElement { Handler: not null } title)
        {
            title.SetSemanticFocus();
        }
    }

    /// <summary>
    /// A collection whose views the host layout shows, in order.
    /// </summary>
    private static IList<View> Mirror(Layout host)
    {
        var views = new ObservableCollection<View>();
        views.CollectionChanged += (_, _) =>
        {
            host.Children.Clear();
            foreach (var view in views)
            {
                host.Children.Add(view);
            }
        };
        return views;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        UpdateBackButton();
    }

    /// <summary>
    /// The first page of a modal stack has nothing to go back to unless AlwaysShowBackButton asks
    /// for the button.
    /// </summary>
    private void UpdateBackButton()
    {
        _navigationBar.HasBackButton = AlwaysShowBackButton || Navigation.NavigationStack.Count > 1;
    }
}
