using System.Collections.ObjectModel;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

/// <summary>
/// Modal page frame: a navigation bar with the page title, MainContent below it and the
/// FooterContent views at the bottom. The constructor argument says whether the bar shows a cancel
/// button that closes the modal.
/// </summary>
public class ModalPage : ContentPage
{
    public static readonly BindableProperty MainContentProperty = BindableProperty.Create(nameof(MainContent), typeof(View), typeof(ModalPage), propertyChanged: (b, _, n) => ((ModalPage)b)._mainContentHost.Content = (View)n);
    public static readonly BindableProperty AlwaysShowBackButtonProperty = BindableProperty.Create(nameof(AlwaysShowBackButton), typeof(bool), typeof(ModalPage), propertyChanged: (b, _, _) => ((ModalPage)b).UpdateBackButton());
    public static readonly BindableProperty HideFooterProperty = BindableProperty.Create(nameof(HideFooter), typeof(bool), typeof(ModalPage), propertyChanged: (b, _, n) => ((ModalPage)b)._footer.IsVisible = !(bool)n);

    private readonly ContentView _mainContentHost = new();
    private readonly VerticalStackLayout _footer = new();
    private readonly ObbeZoNavigationBar _navigationBar;

    public ModalPage(bool hasCancelButton)
    {
        NavigationPage.SetHasNavigationBar(this, false);
        _navigationBar = new ObbeZoNavigationBar { HasCancelButton = hasCancelButton, NavigationBarStyle = NavigationBarStyle.ModalWithCancelButton };
        _navigationBar.SetBinding(ObbeZoNavigationBar.TitleProperty, new Binding(nameof(Title), source: this));
        _navigationBar.CancelButtonCommand = new Command(async () => await Navigation.PopModalAsync());
        _navigationBar.Loaded += OnPageTitleLoaded;

        var footerContent = new ObservableCollection<View>();
        footerContent.CollectionChanged += (_, _) =>
        {
            _footer.Children.Clear();
            foreach (var view in footerContent)
            {
                _footer.Children.Add(view);
            }
        };
        FooterContent = footerContent;

        Grid.SetRow(_mainContentHost, 1);
        Grid.SetRow(_footer, 2);
        Content = new Grid
        {
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto)),
            Children = { _navigationBar, _mainContentHost, _footer }
        };
    }

    public View MainContent
    {
        get => (View)GetValue(MainContentProperty);
        set => SetValue(MainContentProperty, value);
    }

    public IList<View> FooterContent { get; }

    public bool AlwaysShowBackButton
    {
        get => (bool)GetValue(AlwaysShowBackButtonProperty);
        set => SetValue(AlwaysShowBackButtonProperty, value);
    }

    public bool HideFooter
    {
        get => (bool)GetValue(HideFooterProperty);
        set => SetValue(HideFooterProperty, value);
    }

    /// <summary>
    /// Runs when the title bar has loaded; screen readers start at the title.
    /// </summary>
    public virtual void OnPageTitleLoaded(object sender, EventArgs e)
    {
        (sender as VisualElement)?.SetSemanticFocus();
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
