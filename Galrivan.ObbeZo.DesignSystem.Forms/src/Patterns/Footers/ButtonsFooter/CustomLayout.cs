namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Shows the page's own view given as CustomContent, bound as the page declared it: to the
/// context of the footer (this layout's context) rather than to the footer itself.
/// </summary>
public class CustomLayout : ContentView
{
    public static readonly BindableProperty CustomContentProperty = BindableProperty.Create(nameof(CustomContent), typeof(IView), typeof(CustomLayout), propertyChanged: (b, _, n) => ((CustomLayout)b).Show(n as View));

    public IView CustomContent
    {
        get => (IView)GetValue(CustomContentProperty);
        set => SetValue(CustomContentProperty, value);
    }

    /// <summary>
    /// The template binds to the footer; the page's own view keeps the footer's binding context (the page's).
    /// </summary>
    private void Show(View view)
    {
        view?.SetBinding(BindingContextProperty, new Binding("BindingContext.BindingContext", source: this));
        Content = view;
    }
}

public class CustomErrorLayout : CustomLayout
{
}

public class CustomMessageLayout : CustomLayout
{
}
