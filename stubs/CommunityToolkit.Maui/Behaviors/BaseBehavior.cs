// Stand-in for CommunityToolkit.Maui's BaseBehavior (not served here): a behavior follows the BindingContext of
// the element it is attached to, so its bindings resolve once a page sets its BindingContext.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

public abstract class BaseBehavior<TView> : Behavior<TView>
    where TView : VisualElement
{
    protected override void OnAttachedTo(TView bindable)
    {
        base.OnAttachedTo(bindable);
        SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: bindable));
    }

    protected override void OnDetachingFrom(TView bindable)
    {
        RemoveBinding(BindingContextProperty);
        base.OnDetachingFrom(bindable);
    }
}
