// Stand-in for CommunityToolkit.Maui's StateView (not served here): the state key that marks a view as the one
// a StateContainer shows for that state.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Layouts;

public static class StateView
{
    public static readonly BindableProperty StateKeyProperty =
        BindableProperty.CreateAttached("StateKey", typeof(string), typeof(StateView), null);

    public static string GetStateKey(BindableObject view) => (string)view.GetValue(StateKeyProperty);

    public static void SetStateKey(BindableObject view, string value) => view.SetValue(StateKeyProperty, value);
}
