// Stand-in for CommunityToolkit.Maui's StateContainer (not served here): while a layout's CurrentState names the
// StateView.StateKey of one of its state views, that view replaces the layout's children; a null or empty state,
// or one without a view, puts the layout's own children back.
using System.Collections.ObjectModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Layouts;

public static class StateContainer
{
    public static readonly BindableProperty CurrentStateProperty =
        BindableProperty.CreateAttached("CurrentState", typeof(string), typeof(StateContainer), null,
            propertyChanged: (bindable, _, _) => Apply((Layout)bindable));

    // State views may be added after the state is set, so each change to the list shows the state again.
    private static readonly BindableProperty StateViewsProperty =
        BindableProperty.CreateAttached("StateViews", typeof(IList<View>), typeof(StateContainer), null,
            defaultValueCreator: bindable =>
            {
                var views = new ObservableCollection<View>();
                views.CollectionChanged += (_, _) => Apply((Layout)bindable);
                return views;
            });

    // The layout's own children while a state view stands in for them.
    private static readonly BindableProperty OwnChildrenProperty =
        BindableProperty.CreateAttached("OwnChildren", typeof(List<IView>), typeof(StateContainer), null);

    public static IList<View> GetStateViews(BindableObject layout) => (IList<View>)layout.GetValue(StateViewsProperty);

    private static void Apply(Layout layout)
    {
        var state = (string)layout.GetValue(CurrentStateProperty);
        var stateView = string.IsNullOrEmpty(state)
            ? null
            : GetStateViews(layout).FirstOrDefault(view => StateView.GetStateKey(view) == state);
        var ownChildren = (List<IView>)layout.GetValue(OwnChildrenProperty);
        if (ownChildren is null)
        {
            if (stateView is null)
            {
                return;
            }

            ownChildren = layout.Children.ToList();
            layout.SetValue(OwnChildrenProperty, ownChildren);
        }

        layout.Children.Clear();
        if (stateView is not null)
        {
            layout.Children.Add(stateView);
            return;
        }

        foreach (var child in ownChildren)
        {
            layout.Children.Add(child);
        }

        layout.ClearValue(OwnChildrenProperty);
    }
}
