/*
 * Copies the attached CollectionView's vertical scroll offset into the bindable ScrollY, so XAML
 * can bind to how far the list has scrolled. The handler is hooked on attach and unhooked on
 * detach, so a detached list no longer updates ScrollY.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;

/// <summary>
/// Publishes the vertical scroll offset of the attached CollectionView as ScrollY.
/// </summary>
public class CollectionViewScrollBehavior : Behavior<CollectionView>
{
    /// <summary>
    /// ScrollY stays at the default 0 until the first Scrolled event.
    /// </summary>
    public static readonly BindableProperty ScrollYProperty = BindableProperty.Create(nameof(ScrollY), typeof(double), typeof(CollectionViewScrollBehavior), 0d);

    public double ScrollY
    {
        get => (double)GetValue(ScrollYProperty);
        set => SetValue(ScrollYProperty, value);
    }

    protected override void OnAttachedTo(CollectionView bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.Scrolled += OnScrolled;
    }

    protected override void OnDetachingFrom(CollectionView bindable)
    {
        bindable.Scrolled -= OnScrolled;
        base.OnDetachingFrom(bindable);
    }

    private void OnScrolled(object sender, ItemsViewScrolledEventArgs e) => ScrollY = e.VerticalOffset;
}
