// Stand-in for the phone's alert dialogs and action sheets: without a platform, a page's DisplayAlert,
// DisplayActionSheet and DisplayPromptAsync wait in the page's private _pendingActions list, their
// AlertArguments / ActionSheetArguments / PromptArguments held by the waiting action; the `alert` command answers
// them. The phone's own dialogs (permission requests, Google Wallet, the face-capture screen) wait here too.
using System.Reflection;
using Microsoft.Maui.Controls.Internals;

namespace ObbeZo.Headless;

/// <summary>
/// Lists waiting dialogs: first the phone's own, in the order they were asked, then each page's
/// private pending-action list, reached by reflection through the action's closure. The first one
/// is answered by button name and then removed from the list it waits in.
/// </summary>
public sealed record PendingAlert(Page Page, Action Action, object Arguments);

public static class Alerts
{
    private static readonly FieldInfo PendingActions = typeof(Page).GetField("_pendingActions", BindingFlags.Instance | BindingFlags.NonPublic);

    private static readonly List<PendingAlert> PhoneDialogs = [];

    /// <summary>Shows one of the phone's own dialogs; the `alert` command picks one of the buttons.</summary>
    public static Task<string> Ask(string title, params string[] buttons)
    {
        var arguments = new ActionSheetArguments(title, null, null, buttons);
        lock (PhoneDialogs)
            PhoneDialogs.Add(new PendingAlert(null, null, arguments));
        return arguments.Result.Task;
    }

    /// <summary>Shows one of the phone's own text prompts; `alert TEXT` answers it, `alert CANCEL` gives null.</summary>
    public static Task<string> Prompt(string title, string message, string accept, string cancel)
    {
        var arguments = new PromptArguments(title, message, accept, cancel);
        lock (PhoneDialogs)
            PhoneDialogs.Add(new PendingAlert(null, null, arguments));
        return arguments.Result.Task;
    }

    public static IEnumerable<PendingAlert> Pending(Window window)
    {
        PendingAlert[] dialogs;
        lock (PhoneDialogs)
            dialogs = PhoneDialogs.ToArray();
        foreach (var dialog in dialogs)
            yield return dialog;
        var pages = Pages(window.Page).Concat(window.Navigation.ModalStack.SelectMany(Pages));
        foreach (var page in pages.Distinct())
            if (PendingActions.GetValue(page) is List<Action> actions)
                foreach (var action in actions.ToList())
                    if (Arguments(action.Target) is { } arguments)
                        yield return new PendingAlert(page, action, arguments);
    }

    public static string Describe(object arguments) => arguments switch
    {
        AlertArguments a => $"alert \"{a.Title}\": {a.Message}   [{a.Accept}]" + (a.Cancel == null ? "" : $" [{a.Cancel}]"),
        ActionSheetArguments s => $"choose \"{s.Title}\": " + string.Join(" ", new[] { s.Destruction }.Concat(s.Buttons).Append(s.Cancel).Where(b => b != null).Select(b => $"[{b}]")),
        PromptArguments p => $"prompt \"{p.Title}\": {p.Message} ({p.Placeholder})   [{p.Accept}] [{p.Cancel}]   (alert TEXT)",
        _ => arguments.ToString(),
    };

    /// <summary>Answers the oldest pending dialog with the button named <paramref name="answer"/>.</summary>
    public static string Answer(Window window, string answer)
    {
        var pending = Pending(window).FirstOrDefault();
        if (pending == null)
            return "no alert is open";
        switch (pending.Arguments)
        {
            case AlertArguments a:
                a.SetResult(Is(answer, a.Accept));
                break;
            case ActionSheetArguments s:
                var button = new[] { s.Destruction, s.Cancel }.Concat(s.Buttons).FirstOrDefault(b => Is(answer, b));
                if (button == null && pending.Page == null)
                    return "no such button";
                s.SetResult(button ?? s.Cancel);
                break;
            case PromptArguments p:
                var text = answer.StartsWith(p.Accept + " ", StringComparison.OrdinalIgnoreCase) ? answer[(p.Accept.Length + 1)..] : null;
                p.SetResult(Is(answer, p.Cancel) ? null : text ?? (Is(answer, p.Accept) ? p.InitialValue : answer.Trim()));
                break;
        }
        if (pending.Page == null)
            lock (PhoneDialogs)
                PhoneDialogs.Remove(pending);
        else
            ((List<Action>)PendingActions.GetValue(pending.Page)).Remove(pending.Action);
        return null;
    }

    private static bool Is(string answer, string button) => button != null && string.Equals(answer.Trim(), button, StringComparison.OrdinalIgnoreCase);

    private static IEnumerable<Page> Pages(Page page) => page switch
    {
        null => [],
        NavigationPage nav => nav.Navigation.NavigationStack.SelectMany(Pages).Prepend(nav),
        TabbedPage tabs => tabs.Children.SelectMany(Pages).Prepend(tabs),
        _ => [page],
    };

    private static object Arguments(object closure, int depth = 0)
    {
        if (closure == null || depth > 2)
            return null;
        foreach (var field in closure.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var value = field.GetValue(closure);
            if (value is AlertArguments or ActionSheetArguments or PromptArguments)
                return value;
            if (field.FieldType.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute)) && Arguments(value, depth + 1) is { } inner)
                return inner;
        }
        return null;
    }
}
