// Stand-in for CommunityToolkit.Maui's Toast (not served here): a short message over the current page. There is
// no platform to draw it, so Show raises Toast.Shown with the message; the host that plays the phone prints it.
namespace CommunityToolkit.Maui.Alerts;

public class Toast
{
    private readonly string _text;

    private Toast(string text)
    {
        _text = text;
    }

    /// <summary>Raised with the message of each toast shown.</summary>
    public static event Action<string> Shown;

    /// <summary>The font size is the platform's to draw; nothing draws it here.</summary>
    public static Toast Make(string message, double fontSize = 14) => new(message);

    public Task Show()
    {
        Shown?.Invoke(_text);
        return Task.CompletedTask;
    }
}
