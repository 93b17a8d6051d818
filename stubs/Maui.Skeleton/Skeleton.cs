// Stand-in for Maui.Skeleton's Skeleton (not served here): while an element's IsBusy is true it is a
// placeholder: its background takes Skeleton.BackgroundColor and its children are hidden (not those of an
// IsParent element, whose children are placeholders of their own); with Hide the element is hidden instead.
// Triggers carry these looks, so the element's own values, set, bound or styled, come back when IsBusy goes
// false. The Animation is kept for the renderer; none draws here.
using Maui.Skeleton.Animations;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Maui.Skeleton;

public static class Skeleton
{
    public static readonly BindableProperty IsBusyProperty = Create("IsBusy", typeof(bool), false);

    public static readonly BindableProperty BackgroundColorProperty = Create("BackgroundColor", typeof(Color), null);

    public static readonly BindableProperty HideProperty = Create("Hide", typeof(bool), false);

    public static readonly BindableProperty IsParentProperty = Create("IsParent", typeof(bool), false);

    public static readonly BindableProperty AnimationProperty =
        BindableProperty.CreateAttached("Animation", typeof(BaseAnimation), typeof(Skeleton), null);

    // The trigger that gives a busy element its placeholder look.
    private static readonly BindableProperty LookProperty =
        BindableProperty.CreateAttached("Look", typeof(TriggerBase), typeof(Skeleton), null);

    // The trigger that hides a child of a busy element.
    private static readonly BindableProperty HiddenProperty =
        BindableProperty.CreateAttached("Hidden", typeof(TriggerBase), typeof(Skeleton), null);

    public static bool GetIsBusy(BindableObject view) => (bool)view.GetValue(IsBusyProperty);

    public static Color GetBackgroundColor(BindableObject view) => (Color)view.GetValue(BackgroundColorProperty);

    public static bool GetHide(BindableObject view) => (bool)view.GetValue(HideProperty);

    public static bool GetIsParent(BindableObject view) => (bool)view.GetValue(IsParentProperty);

    public static BaseAnimation GetAnimation(BindableObject view) => (BaseAnimation)view.GetValue(AnimationProperty);

    private static BindableProperty Create(string name, Type type, object defaultValue) =>
        BindableProperty.CreateAttached(name, type, typeof(Skeleton), defaultValue,
            propertyChanged: (bindable, _, _) => Update(bindable));

    private static void Update(BindableObject bindable)
    {
        if (bindable is not VisualElement element)
        {
            return;
        }

        var busy = GetIsBusy(element);
        var hide = GetHide(element);
        SetLook(element, LookProperty, !busy ? null
            : hide ? new Setter { Property = VisualElement.IsVisibleProperty, Value = false }
            : new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetBackgroundColor(element) });

        var hideChildren = busy && !hide && !GetIsParent(element);
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<VisualElement>())
        {
            SetLook(child, HiddenProperty,
                hideChildren ? new Setter { Property = VisualElement.IsVisibleProperty, Value = false } : null);
        }
    }

    // Replaces the trigger kept in store with one that always applies setter; no setter leaves none.
    private static void SetLook(VisualElement element, BindableProperty store, Setter setter)
    {
        if (element.GetValue(store) is TriggerBase old)
        {
            element.Triggers.Remove(old);
            element.ClearValue(store);
        }

        if (setter is null)
        {
            return;
        }

        var look = new DataTrigger(element.GetType()) { Binding = new Binding(".", source: true), Value = true };
        look.Setters.Add(setter);
        element.Triggers.Add(look);
        element.SetValue(store, look);
    }
}
