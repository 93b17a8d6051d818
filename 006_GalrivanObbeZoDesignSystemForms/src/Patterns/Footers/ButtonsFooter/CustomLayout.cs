namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Shows the page's own view given as CustomContent, bound as the page declared it: to the
/// context of the footer (this layout's context) rather than to the footer itself.
/// </summary>
public class CustomLayout : ContentView
{
    public static readonly BindableProperty CustomContentProperty = BindableProperty.Create(nameof(CustomContent), typeof(IView), typeof(CustomLayout), propertyChanged: (b, _, n) =>
    {
        var layout = (CustomLayout)b;
        layout.Content = n as View;
        layout.Content?.SetBinding(BindingContextProperty, new Binding("BindingContext.BindingContext", source: layout));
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
