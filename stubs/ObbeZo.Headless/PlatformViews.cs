// Stand-in for the platform views Android gives a view before it reports Loaded: on Android a view is loaded
// once its platform view is attached to the window, so code run on Loaded (e.g. SetSemanticFocus) finds a
// handler. Here a view that waits for Loaded gets a handler that draws nothing just before it joins a window.
// Also the named font sizes (FontSize="Medium") that Android's font service gives.
using System.Reflection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;

namespace ObbeZo.Headless;

public sealed class PlatformViews : ViewHandler<IView, object>
{
    private static readonly FieldInfo LoadedHandlers = typeof(VisualElement).GetField("_loaded", BindingFlags.Instance | BindingFlags.NonPublic)!;

    private static bool _installed;

    private PlatformViews() : base(new PropertyMapper<IView>())
    {
    }

    public static void Install()
    {
        if (_installed)
            return;
        _installed = true;
        DependencyService.RegisterSingleton<IFontNamedSizeService>(new FontSizes());
        var window = (BindableProperty)typeof(VisualElement).GetField("WindowProperty", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)!.GetValue(null)!;
        var changing = typeof(BindableProperty).GetProperty("PropertyChanging", BindingFlags.Instance | BindingFlags.NonPublic)!;
        var before = (BindableProperty.BindingPropertyChangingDelegate)changing.GetValue(window);
        changing.SetValue(window, (BindableProperty.BindingPropertyChangingDelegate)((bindable, oldValue, newValue) =>
        {
            before?.Invoke(bindable, oldValue, newValue);
            if (newValue != null && bindable is View { Handler: null } view && LoadedHandlers.GetValue(view) != null)
                view.Handler = new PlatformViews();
        }));
    }

    protected override object CreatePlatformView() => new();

#pragma warning disable CS0612, CS0618 // the service XAML's named sizes ask for
    private sealed class FontSizes : IFontNamedSizeService
    {
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small or NamedSize.Default => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
            NamedSize.Body or NamedSize.Subtitle => 16, NamedSize.Caption => 12, NamedSize.Title => 24, _ => 14
        };
    }
#pragma warning restore CS0612, CS0618
}
