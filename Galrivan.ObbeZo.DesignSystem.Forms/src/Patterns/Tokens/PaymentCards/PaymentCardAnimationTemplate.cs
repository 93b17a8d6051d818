/*
 * Extends the default card with two bindable doubles that drive its opacity. When either value
 * changes, the opacity is recomputed as one minus progress divided by end, with the ratio clamped
 * to 0..1. The card stays fully opaque until AnimationEnd is positive.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCards;

/// <summary>
/// The card while the page scrolls: it fades out as AnimationProgress runs to AnimationEnd.
/// </summary>
public class PaymentCardAnimationTemplate : DefaultPaymentCard
{
    public static readonly BindableProperty AnimationProgressProperty = BindableProperty.Create(nameof(AnimationProgress), typeof(double), typeof(PaymentCardAnimationTemplate), 0d, propertyChanged: OnAnimationChanged);
    public static readonly BindableProperty AnimationEndProperty = BindableProperty.Create(nameof(AnimationEnd), typeof(double), typeof(PaymentCardAnimationTemplate), 0d, propertyChanged: OnAnimationChanged);

    public double AnimationProgress
    {
        get => (double)GetValue(AnimationProgressProperty);
        set => SetValue(AnimationProgressProperty, value);
    }

    public double AnimationEnd
    {
        get => (double)GetValue(AnimationEndProperty);
        set => SetValue(AnimationEndProperty, value);
    }

    /// <summary>
    /// Both properties share this handler and read each other's current value, so they can be set
    /// in any order.
    /// </summary>
    private static void OnAnimationChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var card = (PaymentCardAnimationTemplate)bindable;
        // With progress 30 and end 120, the ratio is 0.25 and the opacity 0.75. Progress 150
        // clamps to 1 and gives 0, and a negative progress gives 1. An end of 0 or less skips the
        // division and stays at 1.
        card.Opacity = card.AnimationEnd > 0 ? 1 - Math.Clamp(card.AnimationProgress / card.AnimationEnd, 0, 1) : 1;
    }
}
