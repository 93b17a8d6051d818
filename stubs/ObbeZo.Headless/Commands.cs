// Stand-in for the user's fingers on the phone and for the phone's own buttons and browser: the commands read
// from standard input act on what the renderer numbered on the last printed page.
using System.Reflection;
using Microsoft.Maui.Controls.Internals;

namespace ObbeZo.Headless;

/// <summary>
/// Splits each input line into a command word and arguments, picks the element by the number the
/// renderer gave it on the last page, and drives it through MAUI's own properties and events. Some
/// of those are private methods reached by reflection; `wait` only records a time for the caller to
/// honour.
/// </summary>
public sealed class Commands(Window window, Renderer renderer)
{
    public const string Help = "commands: tap N | type N TEXT | pick N VALUE | move N up|down | scroll N | back | refresh | tab NAME | alert BUTTON | "
        + "browser [complete|cancel|fill NAME=VALUE…] | push TYPE [JSON] | offline | online | wait SECONDS | quit";

    private static readonly MethodInfo SendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
    private readonly Dictionary<string, string> _browserFields = new();

    /// <summary>Wiring point for push notifications: (type, custom object JSON) handed to the app the way the
    /// Android MainActivity hands a tapped notification on. Set by Program once the app is wired in.</summary>
    public Action<string, string> Push { get; set; }

    /// <summary>Set by `wait SECONDS`: the app runs on untouched and the next command waits until then.</summary>
    public DateTime WaitUntil { get; private set; }

    /// <summary>Runs one command line; returns what to tell the user, or null.</summary>
    public string Execute(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return null;
        var rest = line.Trim()[words[0].Length..].Trim();
        return words[0].ToLowerInvariant() switch
        {
            "tap" when words.Length == 2 => Tap(Target(words[1])),
            "type" when words.Length >= 2 => Type(Target(words[1]), words.Length == 3 ? words[2] : ""),
            "pick" when words.Length == 3 => Pick(Target(words[1]), words[2]),
            "move" when words.Length == 3 => Move(Target(words[1]), words[2]),
            "scroll" when words.Length == 2 => Scroll(words[1]),
            "back" => Back(),
            "refresh" => Refresh(),
            "tab" when rest.Length > 0 => Tab(rest),
            "alert" when rest.Length > 0 => Alerts.Answer(window, rest),
            "browser" => Browser(rest),
            "push" when words.Length >= 2 => Notify(words[1], words.Length == 3 ? words[2] : null),
            "offline" => Online(false),
            "online" => Online(true),
            "wait" when words.Length == 2 && double.TryParse(words[1], System.Globalization.CultureInfo.InvariantCulture, out var seconds) => Wait(seconds),
            _ => Help,
        };
    }

    private object Target(string number) =>
        int.TryParse(number, out var n) && n >= 1 && n <= renderer.Numbered.Count ? renderer.Numbered[n - 1] : null;

    private static string Tap(object target)
    {
        switch (target)
        {
            case null:
                return "no such number on the page";
            case VisualElement { IsEnabled: false }:
                return "that is disabled";
            case IButton button:
                button.Clicked();
                break;
            case RadioButton radio:
                radio.IsChecked = true;
                foreach (var tap in radio.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    SendTapped.Invoke(tap, [radio, null]);
                break;
            case Switch toggle:
                toggle.IsToggled = !toggle.IsToggled;
                break;
            case CheckBox check:
                check.IsChecked = !check.IsChecked;
                break;
            case ListItem { List.SelectionMode: SelectionMode.Multiple } item:
                if (!item.List.SelectedItems.Remove(item.Item))
                    item.List.SelectedItems.Add(item.Item);
                break;
            case ListItem item:
                item.List.SelectedItem = item.Item;
                break;
            case IMenuItemController menuItem:
                menuItem.Activate();
                break;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    SendTapped.Invoke(tap, [view, null]);
                break;
            case Span span:
                foreach (var tap in span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    SendTapped.Invoke(tap, [(span.Parent as FormattedString)?.Parent as View, null]);
                break;
            case InputView or Picker or DatePicker or Slider:
                return "use type N TEXT or pick N VALUE";
            default:
                return "that cannot be tapped";
        }
        return null;
    }

    private static string Type(object target, string text)
    {
        if (target is not InputView input)
            return "that is not a text field";
        IView field = input;
        field.IsFocused = true;
        // The whole text is set in one assignment, so TextChanged fires once with the full text,
        // unlike typing on the phone, where the text changes with each character.
        input.Text = text;
        field.IsFocused = false;
        return null;
    }

    private static string Pick(object target, string value)
    {
        switch (target)
        {
            case Picker picker:
                var items = picker.GetItemsAsArray();
                var index = Array.FindIndex(items, i => string.Equals(Renderer.Display(picker, i), value, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                    return "no such option";
                picker.SelectedIndex = index;
                return null;
            case DatePicker date when DateTime.TryParse(value, out var day):
                date.Date = day;
                return null;
            case Slider slider when double.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, out var number):
                slider.Value = number;
                return null;
            default:
                return "that is not a picker";
        }
    }

    /// <summary>Drags an item of a reorderable list one place up or down and lets go.</summary>
    private static string Move(object target, string direction)
    {
        if (target is not ListItem { List: ReorderableItemsView { CanReorderItems: true, ItemsSource: System.Collections.IList items } list } item)
            return "that is not an item of a list you can reorder";
        var from = items.IndexOf(item.Item);
        var to = from + (direction.Equals("up", StringComparison.OrdinalIgnoreCase) ? -1 : 1);
        if (to < 0 || to >= items.Count)
            return "it cannot move further";
        items.RemoveAt(from);
        items.Insert(to, item.Item);
        list.SendReorderCompleted();
        return null;
    }

    /// <summary>Pulls the page down to refresh it.</summary>
    private string Refresh()
    {
        var refresh = Find<RefreshView>(Renderer.ShownPage(Renderer.TopPage(window)));
        if (refresh == null)
            return "this page cannot be pulled to refresh";
        refresh.IsRefreshing = true;
        return null;
    }

    private static T Find<T>(IVisualTreeElement element) where T : class =>
        element as T ?? element.GetVisualChildren().Select(Find<T>).FirstOrDefault(found => found != null);

    /// <summary>Scrolls list N to its end: the list reports it as Android's list does when the last items come into
    /// view (RemainingItemsThresholdReached and its command, unless the threshold is -1, i.e. off).</summary>
    private string Scroll(string number)
    {
        if (!int.TryParse(number, out var n) || n < 1 || n > renderer.Lists.Count)
            return "no such list on the page";
        var list = renderer.Lists[n - 1];
        if (list.RemainingItemsThreshold >= 0)
            list.SendRemainingItemsThresholdReached();
        return null;
    }

    private string Back()
    {
        var modal = window.Navigation.ModalStack.LastOrDefault();
        if (modal != null)
        {
            if (!modal.SendBackButtonPressed())
                _ = window.Navigation.PopModalAsync();
            return null;
        }
        return window.Page.SendBackButtonPressed() ? null : "back leaves the app (it goes to the background)";
    }

    private string Tab(string name)
    {
        for (var page = Renderer.TopPage(window); page != null; page = (page as NavigationPage)?.CurrentPage)
            if (page is TabbedPage tabs)
            {
                var tab = tabs.Children.FirstOrDefault(t => string.Equals(t.Title, name, StringComparison.OrdinalIgnoreCase))
                    ?? tabs.Children.FirstOrDefault(t => t.Title?.StartsWith(name, StringComparison.OrdinalIgnoreCase) == true);
                if (tab == null)
                    return "no such tab";
                tabs.CurrentPage = tab;
                return null;
            }
        return "this page has no tabs";
    }

    private string Browser(string rest)
    {
        var page = Essentials.Browser.Opened;
        if (page == null)
            return "the browser shows no page";
        var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault()?.ToLowerInvariant())
        {
            case "fill":
                // A word without '=' goes on with the value before it ("cardNumber=4111 1111 1111 1111").
                string name = null;
                foreach (var word in words.Skip(1))
                    if (word.Split('=', 2) is [var key, var value])
                        _browserFields[name = key] = value;
                    else if (name != null)
                        _browserFields[name] += " " + word;
                return null;
            case "complete" or "cancel":
                Submit(page, words[0].ToLowerInvariant());
                return null;
            default:
                return $"the browser shows {page}" + (_browserFields.Count == 0 ? "" : " filled " + string.Join(" ", _browserFields.Select(f => $"{f.Key}={f.Value}")));
        }
    }

    /// <summary>Submits the browser page's form to the back office with action=complete|cancel and the filled
    /// fields. A redirect to another web page shows that page; a redirect to any other link is the app's return
    /// link, handed to the app as Android hands it an app link.</summary>
    private async void Submit(Uri page, string action)
    {
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var fields = new Dictionary<string, string>(_browserFields) { ["action"] = action };
        HttpResponseMessage response;
        try
        {
            response = await http.PostAsync(page, new FormUrlEncodedContent(fields));
        }
        catch (HttpRequestException e)
        {
            Essentials.Show($"the browser could not reach {page}: {e.Message}");
            return;
        }
        var link = response.Headers.Location;
        if (link == null)
        {
            Essentials.Show($"the browser page answered {(int)response.StatusCode} without a link back: {await response.Content.ReadAsStringAsync()}");
            return;
        }
        link = link.IsAbsoluteUri ? link : new Uri(page, link);
        _browserFields.Clear();
        if (link.Scheme is "http" or "https")
        {
            Essentials.Browser.Opened = link;
            Essentials.Show($"the browser now shows {link}");
            return;
        }
        Essentials.Browser.Opened = null;
        Essentials.Show($"the browser closes and opens the app with {link}");
        Application.Current.SendOnAppLinkRequestReceived(link);
    }

    private string Notify(string type, string json)
    {
        if (Push == null)
            return "push notifications are not wired to the app yet";
        Push(type, json);
        return null;
    }

    private static string Online(bool online)
    {
        Essentials.Connectivity.SetOnline(online);
        return null;
    }

    private string Wait(double seconds)
    {
        WaitUntil = DateTime.UtcNow.AddSeconds(seconds);
        return null;
    }
}
