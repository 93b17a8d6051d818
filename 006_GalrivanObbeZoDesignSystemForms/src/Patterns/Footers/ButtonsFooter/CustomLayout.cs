namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Shows the page's own view given as CustomContent.
/// </summary>
public class CustomLayout : ContentView
{
    public static readonly BindableProperty CustomContentProperty = BindableProperty.Create(nameof(CustomContent), typeof(IView), typeof(CustomLayout), propertyChanged: (b, _, n) => ((CustomLayout)b).Content = n as View);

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
