namespace Galrivan.ObbeZo.DesignSystem.Forms.Animations;

/// <summary>
/// Fades an element to the given opacity, after a delay, over the given time (milliseconds).
/// </summary>
public class FadeToAnimation(double opacity, uint delay, uint duration)
{
    public async void Animate(VisualElement element)
    {
        await Task.Delay((int)delay).ConfigureAwait(false);
        await element.Dispatcher.DispatchAsync(() => element.FadeTo(opacity, duration)).ConfigureAwait(false);
    }
}
