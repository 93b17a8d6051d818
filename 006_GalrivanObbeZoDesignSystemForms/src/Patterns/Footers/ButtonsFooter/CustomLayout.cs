namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Shows the page's own view given as CustomContent. The layout's BindingContext is the footer (its
/// templates bind to it), so the view binds to what the footer itself is bound to: the page's view model.
/// </summary>
public class CustomLayout : ContentView
{
    public static readonly BindableProperty CustomContentProperty = BindableProperty.Create(nameof(CustomContent), typeof(IView), typeof(CustomLayout), propertyChanged: (b, _, n) =>
    {
        (n as View)?.SetBinding(BindingContextProperty, new Binding("BindingContext.BindingContext", source: b));
        ((CustomLayout)b).Content = n as View;
    });

    public IView CustomContent
    {
        get => (IView)GetValue(CustomContentProperty);
        set => SetValue(CustomContentProperty, value);
    }
}

public class CustomErrorLayout : CustomLayout
{
}

public class CustomMessageLayout : CustomLayout
{
}
