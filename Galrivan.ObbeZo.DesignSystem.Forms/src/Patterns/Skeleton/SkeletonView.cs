/*
 * Lays a rounded BoxView placeholder and a ContentPresenter into one Grid cell through a control
 * template, so both share the same area. The presenter is added after the placeholder and so draws
 * above it. IsLoading shows or hides only the placeholder; the content stays in the grid either
 * way. Every property's change callback calls Update, which copies all five values to the
 * placeholder together.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Skeleton;

/// <summary>
/// Shows a FrameWidth x FrameHeight placeholder block instead of its content while IsLoading.
/// </summary>
public class SkeletonView : ContentView
{
    public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(SkeletonView), propertyChanged: (b, _, _) => ((SkeletonView)b).Update());
    /// <summary>
    /// A default of -1 leaves the size request unset, so the placeholder takes its size from layout
    /// until a width or height is given.
    /// </summary>
    public static readonly BindableProperty FrameWidthProperty = BindableProperty.Create(nameof(FrameWidth), typeof(double), typeof(SkeletonView), -1d, propertyChanged: (b, _, _) => ((SkeletonView)b).Update());
    public static readonly BindableProperty FrameHeightProperty = BindableProperty.Create(nameof(FrameHeight), typeof(double), typeof(SkeletonView), -1d, propertyChanged: (b, _, _) => ((SkeletonView)b).Update());
    public static readonly BindableProperty HorizontalDirectionProperty = BindableProperty.Create(nameof(HorizontalDirection), typeof(LayoutOptions), typeof(SkeletonView), LayoutOptions.Start, propertyChanged: (b, _, _) => ((SkeletonView)b).Update());
    public static readonly BindableProperty VerticalDirectionProperty = BindableProperty.Create(nameof(VerticalDirection), typeof(LayoutOptions), typeof(SkeletonView), LayoutOptions.Start, propertyChanged: (b, _, _) => ((SkeletonView)b).Update());

    /// <summary>
    /// Starts hidden and keeps the default BoxView options until the first property change runs
    /// Update.
    /// </summary>
    private readonly BoxView _placeholder = new() { CornerRadius = 4, IsVisible = false };

    public SkeletonView()
    {
        // The block takes the SkeletonView's BackgroundColor, so changing that colour recolours
        // the placeholder.
        _placeholder.SetBinding(BoxView.ColorProperty, new Binding(nameof(BackgroundColor), source: this));
        // The template places the same _placeholder instance held in the field, which is why
        // Update can reach the block on screen without searching the template.
        ControlTemplate = new ControlTemplate(() => new Grid { Children = { _placeholder, new ContentPresenter() } });
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public double FrameWidth
    {
        get => (double)GetValue(FrameWidthProperty);
        set => SetValue(FrameWidthProperty, value);
    }

    public double FrameHeight
    {
        get => (double)GetValue(FrameHeightProperty);
        set => SetValue(FrameHeightProperty, value);
    }

    public LayoutOptions HorizontalDirection
    {
        get => (LayoutOptions)GetValue(HorizontalDirectionProperty);
        set => SetValue(HorizontalDirectionProperty, value);
    }

    public LayoutOptions VerticalDirection
    {
        get => (LayoutOptions)GetValue(VerticalDirectionProperty);
        set => SetValue(VerticalDirectionProperty, value);
    }

    /// <summary>
    /// All five values are rewritten on every call, so the order in which properties are set does
    /// not matter. For example, FrameWidth 120, FrameHeight 16 and IsLoading true give a visible
    /// 120 by 16 block at the top-left of the cell.
    /// </summary>
    private void Update()
    {
        _placeholder.WidthRequest = FrameWidth;
        _placeholder.HeightRequest = FrameHeight;
        _placeholder.HorizontalOptions = HorizontalDirection;
        _placeholder.VerticalOptions = VerticalDirection;
        _placeholder.IsVisible = IsLoading;
    }
}
