// Stand-in for the phone's screen (the Android handlers that draw MAUI's controls): prints the page on top as
// text and numbers what can be tapped. Without a handler MAUI keeps every property and binding but does not
// materialise the templates of a CollectionView, so the renderer makes the item views from the templates.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Maui.Controls.Internals;
using SkiaSharp.Extended.UI.Controls;

namespace ObbeZo.Headless;

/// <summary>A list item that can be selected: the `tap` command sets it as the list's selection.</summary>
public sealed record ListItem(SelectableItemsView List, object Item);

public sealed class Renderer
{
    private readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> _itemViews = new();
    private readonly HashSet<object> _seen = new(ReferenceEqualityComparer.Instance);
    private readonly ConditionalWeakTable<DatePicker, object> _datePickers = new();
    private DatePicker _dateDialog;
    private StringBuilder _text;
    private int _indent;

    /// <summary>What the numbers of the last printed page stand for (number N is at N - 1).</summary>
    public List<object> Numbered { get; } = [];

    /// <summary>The lists of the last printed page, top to bottom (list N is at N - 1).</summary>
    public List<ItemsView> Lists { get; } = [];

    public static Page TopPage(Window window) => window.Navigation.ModalStack.LastOrDefault() ?? window.Page;

    /// <summary>The page the user sees inside tabs and navigation pages.</summary>
    public static Page ShownPage(Page page) => page switch
    {
        NavigationPage nav => ShownPage(nav.CurrentPage),
        TabbedPage tabs => ShownPage(tabs.CurrentPage),
        _ => page,
    };

    public string Render(Window window)
    {
        Numbered.Clear();
        Lists.Clear();
        _seen.Clear();
        _text = new StringBuilder();
        _indent = 0;
        var top = TopPage(window);
        if (top == null)
            return "(no page)\n";
        Page(top, window.Navigation.ModalStack.Count > 0 ? "modal" : null);
        for (Element on = _dateDialog; on != null; on = on.Parent)
            if (on == top)
                Number(_dateDialog, $"date dialog {_dateDialog.Date:yyyy-MM-dd}   (pick N DATE)");
        foreach (var alert in Alerts.Pending(window))
            Line("!! " + Alerts.Describe(alert.Arguments) + (alert.Arguments is PromptArguments ? "" : "   (alert BUTTON)"));
        return _text.ToString();
    }

    private void Page(Page page, string marks)
    {
        switch (page)
        {
            case NavigationPage nav:
                Page(nav.CurrentPage, Join(marks, nav.Navigation.NavigationStack.Count > 1 ? "back" : null));
                return;
            case TabbedPage tabs:
                Line("tabs: " + string.Join(" | ", tabs.Children.Select(t => t == tabs.CurrentPage ? $"*{t.Title}*" : t.Title)));
                Page(tabs.CurrentPage, marks);
                return;
        }
        Line($"==== {page?.GetType().Name}{(string.IsNullOrEmpty(page?.Title) ? "" : ": " + page.Title)} ====" + (marks == null ? "" : $" ({marks})"));
        if (page == null)
            return;
        foreach (var item in page.ToolbarItems)
            Number(item, $"[toolbar {item.Text}]");
        foreach (var child in ((IVisualTreeElement)page).GetVisualChildren())
            Walk(child as Element);
    }

    private void Walk(Element element)
    {
        if (element is DatePicker datePicker && _datePickers.TryAdd(datePicker, null))
            DateDialog(datePicker);
        if (element == null || element is VisualElement { IsVisible: false })
            return;
        var tapped = element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
        switch (element)
        {
            case Label label:
                var text = label.FormattedText?.ToString() ?? label.Text;
                if (tapped)
                    Number(label, text);
                else if (!string.IsNullOrWhiteSpace(text))
                    Line(text);
                foreach (var span in label.FormattedText?.Spans.Where(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) ?? [])
                    Number(span, $"link: {span.Text}");
                return;
            case Button button:
                Number(button, $"[{button.Text}]" + Disabled(button));
                return;
            case ImageButton imageButton:
                Number(imageButton, $"[image button {Name(imageButton)}]" + Disabled(imageButton));
                return;
            case InputView input when input is Entry or Editor or SearchBar:
                var placeholder = (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder ?? (input as SearchBar)?.Placeholder;
                var value = input is Entry { IsPassword: true } ? new string('•', input.Text?.Length ?? 0) : input.Text;
                Number(input, $"{input.GetType().Name.ToLowerInvariant()} {placeholder}: \"{value}\"" + Disabled(input));
                return;
            case Switch toggle:
                Number(toggle, "switch " + (toggle.IsToggled ? "on" : "off") + Disabled(toggle));
                return;
            case CheckBox check:
                Number(check, "checkbox " + (check.IsChecked ? "[x]" : "[ ]") + Disabled(check));
                return;
            case InputKit.Shared.Controls.CheckBox box:
                Number(box, "checkbox " + (box.IsChecked ? "[x]" : "[ ]") + (box.IsDisabled ? " (disabled)" : ""));
                return;
            case RadioButton radio:
                Number(radio, (radio.IsChecked ? "(•) " : "( ) ") + (radio.Content as string ?? radio.Value?.ToString()));
                return;
            case Picker picker:
                var options = picker.GetItemsAsArray().Select(o => Display(picker, o));
                Number(picker, $"picker {picker.Title}: {(picker.SelectedIndex >= 0 ? options.ElementAtOrDefault(picker.SelectedIndex) : "")}   (pick: {string.Join(" | ", options)})");
                return;
            case DatePicker date:
                Number(date, $"date {date.Date:yyyy-MM-dd}");
                return;
            case Slider slider:
                Number(slider, $"slider {slider.Value} ({slider.Minimum}…{slider.Maximum})");
                return;
            case Image image:
                var name = Name(image);
                if (tapped)
                    Number(image, $"image {name}");
                else if (name != null)
                    Line($"(image {name})");
                return;
            case ItemsView items:
                Items(items);
                return;
            case SKLottieView animation:
                Line($"(animation {(animation.Source as SKFileLottieImageSource)?.File})");
                return;
        }
        if (tapped)
            Number(element, "tap:");
        _indent += tapped ? 1 : 0;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren())
            Walk(child as Element);
        _indent -= tapped ? 1 : 0;
    }

    /// <summary>Android's date dialog: a date picker asked for focus (also a hidden one behind a button) opens it; a picked date closes it.</summary>
    private void DateDialog(DatePicker picker)
    {
        ((IVisualElementController)picker).FocusChangeRequested += (_, e) =>
        {
            if (e.Focus)
                _dateDialog = picker;
            e.Result = e.Focus;
        };
        Screen.FocusRequested += view => _dateDialog = view == picker ? picker : _dateDialog;
        picker.DateSelected += (_, _) => _dateDialog = null;
    }

    private void Items(ItemsView list)
    {
        Lists.Add(list);
        Line($"(list {Lists.Count})");
        if (list is StructuredItemsView structured)
            Extra(list, structured.Header, structured.HeaderTemplate);
        var source = list.ItemsSource?.Cast<object>().ToList() ?? [];
        var views = _itemViews.GetOrCreateValue(list);
        if (source.Count == 0)
            Extra(list, list.EmptyView, list.EmptyViewTemplate);
        else if (list is CarouselView carousel)
            Item(list, views, source[Math.Clamp(carousel.Position, 0, source.Count - 1)]);
        else if (list is GroupableItemsView { IsGrouped: true } grouped)
            foreach (var group in source)
            {
                Extra(list, group, grouped.GroupHeaderTemplate);
                foreach (var item in (IEnumerable)group)
                    Item(list, views, item);
                Extra(list, grouped.GroupFooterTemplate == null ? null : group, grouped.GroupFooterTemplate);
            }
        else
            foreach (var item in source)
                Item(list, views, item);
        if (list is StructuredItemsView footed)
            Extra(list, footed.Footer, footed.FooterTemplate);
        foreach (var gone in views.Keys.Where(k => !_seen.Contains(k)).ToList())
            views.Remove(gone);
    }

    private void Item(ItemsView list, Dictionary<object, View> views, object item)
    {
        _seen.Add(item);
        if (!views.TryGetValue(item, out var view) && list.ItemTemplate != null)
            views[item] = view = Materialise(list, list.ItemTemplate, item);
        if (list is SelectableItemsView { SelectionMode: not SelectionMode.None } selectable)
        {
            var selected = selectable.SelectedItem == item || selectable.SelectedItems?.Contains(item) == true;
            Number(new ListItem(selectable, item), "item" + (selected ? " (selected)" : "") + (view == null ? ": " + item : ""));
        }
        else if (list is ReorderableItemsView { CanReorderItems: true } reorderable)
            Number(new ListItem(reorderable, item), "item (move N up|down)");
        else if (view == null)
            Line("- " + item);
        _indent++;
        Walk(view);
        _indent--;
    }

    /// <summary>A header, footer or empty view: a string, a view (joined to the list as Android's adapter joins it,
    /// so it takes the list's binding context), or an object shown through its template.</summary>
    private void Extra(ItemsView list, object content, DataTemplate template)
    {
        if (content is View view)
        {
            // The platform's list adds a header, footer or empty view to the list, so it takes the list's binding context.
            if (view.Parent == null)
                list.AddLogicalChild(view);
            Walk(view);
        }
        else if (template != null && content != null)
        {
            var views = _itemViews.GetOrCreateValue(list);
            var key = (content, template);
            _seen.Add(key);
            if (!views.TryGetValue(key, out var made))
                views[key] = made = Materialise(list, template, content);
            Walk(made);
        }
        else if (content != null)
            Line(content.ToString());
    }

    private static View Materialise(ItemsView list, DataTemplate template, object item)
    {
        if (template is DataTemplateSelector selector)
            template = selector.SelectTemplate(item, list);
        var content = template.CreateContent();
        var view = content as View ?? (content as ViewCell)?.View;
        if (view != null)
        {
            view.BindingContext = item;
            view.Parent = list;
        }
        return view;
    }

    public static string Display(Picker picker, object item)
    {
        if (picker.ItemDisplayBinding == null)
            return item?.ToString();
        var probe = new Label { BindingContext = item };
        probe.SetBinding(Label.TextProperty, picker.ItemDisplayBinding);
        return probe.Text;
    }

    private static string Name(VisualElement element) =>
        SemanticProperties.GetDescription(element) ?? AutomationProperties.GetName(element) ?? (element as Image)?.Source?.ToString();

    private static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

    private static string Join(string a, string b) => a == null ? b : b == null ? a : a + ", " + b;

    private void Number(object target, string text)
    {
        Numbered.Add(target);
        Line($"[{Numbered.Count}] {text}");
    }

    private void Line(string text) => _text.Append(' ', _indent * 2).AppendLine(text.Replace("\n", " / "));
}
