/*
 * A templated card view that exposes bindable properties for empty-state text, border, balance
 * visibility and animation values, and keeps its template root bound to the same BindingContext as
 * the card. The context is copied to the first visual child whenever the card's BindingContext
 * changes or a child is added. When the ControlTemplate is about to change, the current root's
 * context is cleared first, so the outgoing root no longer binds to the view model.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Core.Extensions;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCards;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens;

public partial class PaymentCard : ContentView
{
    public static readonly BindableProperty PaymentCardEmptyStateMainTextProperty = BindableProperty.Create(
        nameof(PaymentCardEmptyStateMainText), typeof(string), typeof(PaymentCard), null, BindingMode.OneWay);

    public static readonly BindableProperty PaymentCardEmptyStateSubTextProperty = BindableProperty.Create(
        nameof(PaymentCardEmptyStateSubText), typeof(string), typeof(PaymentCard), null, BindingMode.OneWay);

    /// <summary>
    /// CanHaveBorder defaults to false and binds TwoWay, so a template can write it back to the
    /// source.
    /// </summary>
    public static readonly BindableProperty CanHaveBorderProperty = BindableProperty.Create(
        nameof(CanHaveBorder), typeof(bool), typeof(PaymentCard), false, BindingMode.TwoWay);

    public static readonly BindableProperty AnimationEnabledProperty = BindableProperty.Create(
        nameof(AnimationEnabled), typeof(bool), typeof(PaymentCard), false, BindingMode.TwoWay);

    /// <summary>
    /// The card itself only stores AnimationProgress and AnimationEnd, both starting at 0.0;
    /// templates and callers decide what they mean.
    /// </summary>
    public static readonly BindableProperty AnimationProgressProperty = BindableProperty.Create(
        nameof(AnimationProgress), typeof(double), typeof(PaymentCard), 0.0, BindingMode.TwoWay);

    public static readonly BindableProperty AnimationEndProperty = BindableProperty.Create(
        nameof(AnimationEnd), typeof(double), typeof(PaymentCard), 0.0, BindingMode.TwoWay);

    /// <summary>
    /// Unlike the other boolean properties, CanShowBalance defaults to true, so the balance is
    /// shown unless a binding turns it off.
    /// </summary>
    public static readonly BindableProperty CanShowBalanceProperty = BindableProperty.Create(
        nameof(CanShowBalance), typeof(bool), typeof(PaymentCard), true, BindingMode.TwoWay);

    public bool CanShowBalance
    {
        get => (bool)GetValue(CanShowBalanceProperty);
        set => SetValue(CanShowBalanceProperty, value);
    }

    public string PaymentCardEmptyStateMainText
    {
        get => (string)GetValue(PaymentCardEmptyStateMainTextProperty);
        set => SetValue(PaymentCardEmptyStateMainTextProperty, value);
    }

    public string PaymentCardEmptyStateSubText
    {
        get => (string)GetValue(PaymentCardEmptyStateSubTextProperty);
        set => SetValue(PaymentCardEmptyStateSubTextProperty, value);
    }

    public bool CanHaveBorder
    {
        get => (bool)GetValue(CanHaveBorderProperty);
        set => SetValue(CanHaveBorderProperty, value);
    }

    public bool AnimationEnabled
    {
        get => (bool)GetValue(AnimationEnabledProperty);
        set => SetValue(AnimationEnabledProperty, value);
    }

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

    // TemplatedView.Children is obsolete as an error in MAUI 10; the template root is the first visual child.
    private new IList<View> Children => ((IVisualTreeElement)this).GetVisualChildren().OfType<View>().ToList();

    public PaymentCard()
    {
        InitializeComponent();
        // Applying a template adds its root as a child, so this handler gives the new root the
        // current context without waiting for the next BindingContext change.
        ChildAdded += ControlViewOnChildAdded;
    }

    protected override void OnPropertyChanging([CallerMemberName] string? propertyName = null)
    {
        // Each read of Children builds a fresh list from the visual tree, so the check and the
        // index read the same root only while the tree is unchanged.
        if (propertyName == "ControlTemplate" && Children.Any())
        {
            Children[0].BindingContext = null;
        }
    }

    protected override void OnBindingContextChanged()
    {
        // The base call runs first so that BindingContext already holds the new value when it is
        // copied.
        base.OnBindingContextChanged();

        SetControlBindingContext();
    }

    private void ControlViewOnChildAdded(object? sender, ElementEventArgs e)
    {
        SetControlBindingContext();
    }

    private void SetControlBindingContext()
    {
        // Before any template is applied there is no child, and the call does nothing.
        if (Children.Any())
        {
            Children[0].BindingContext = BindingContext;
        }
    }
}
