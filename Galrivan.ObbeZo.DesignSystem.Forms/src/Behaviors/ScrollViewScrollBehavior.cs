/*
 * Copies the attached ScrollView's vertical offset into the bindable ScrollY for XAML bindings.
 * The Scrolled handler is hooked on attach and unhooked on detach, so a detached view stops
 * updating it.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Behaviors;

/// <summary>
/// Publishes the vertical scroll offset of the attached ScrollView as ScrollY.
/// </summary>
public class ScrollViewScrollBehavior : Behavior<ScrollView>
{
    /// <summary>
    /// ScrollY reads 0 until the view first scrolls.
    /// </summary>
    public static readonly BindableProperty ScrollYProperty = BindableProperty.Create(nameof(ScrollY), typeof(double), typeof(ScrollViewScrollBehavior), 0d);

    public double ScrollY
    {
        get => (double)GetValue(ScrollYProperty);
        set => SetValue(ScrollYProperty, value);
    }

    protected override void OnAttachedTo(ScrollView bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.Scrolled += OnScrolled;
    }

    protected override void OnDetachingFrom(ScrollView bindable)
    {
        bindable.Scrolled -= OnScrolled;
        base.OnDetachingFrom(bindable);
    }

    private void OnScrolled(object sender, ScrolledEventArgs e) => ScrollY = e.ScrollY;
}
