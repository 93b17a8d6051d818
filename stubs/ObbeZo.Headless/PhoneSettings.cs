// Stand-in for the phone's own state around the app (its storage folder, the installed version, the network,
// the permissions the user gave): read from environment variables, or from NAME=value arguments.
namespace ObbeZo.Headless;

public sealed class PhoneSettings
{
    private readonly Dictionary<string, string> _values = new(StringComparer.OrdinalIgnoreCase);

    public PhoneSettings(string[] args)
    {
        foreach (System.Collections.DictionaryEntry e in Environment.GetEnvironmentVariables())
            _values[(string)e.Key] = (string)e.Value;
        foreach (var arg in args.Where(a => a.Contains('=')))
            _values[arg[..arg.IndexOf('=')]] = arg[(arg.IndexOf('=') + 1)..];
    }

    /// <summary>OBBEZO_DATA: where the app's preferences, files and cache are kept.</summary>
    public string DataFolder => Get("OBBEZO_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObbeZo.Headless");

    /// <summary>OBBEZO_APP_VERSION: the version of the installed app.</summary>
    public string AppVersion => Get("OBBEZO_APP_VERSION") ?? "1.0.0";

    /// <summary>OBBEZO_OFFLINE=true: the phone starts without internet.</summary>
    public bool Offline => bool.TryParse(Get("OBBEZO_OFFLINE"), out var b) && b;

    /// <summary>OBBEZO_BACKEND: the address of a back office already running; without it the stand-in backend starts here.</summary>
    public string Backend => Get("OBBEZO_BACKEND");

    /// <summary>OBBEZO_IDLE_MS: how long the app must have done nothing before the page is printed.</summary>
    public TimeSpan Quiet => TimeSpan.FromMilliseconds(int.TryParse(Get("OBBEZO_IDLE_MS"), out var ms) ? ms : 400);

    private string Get(string name) => _values.TryGetValue(name, out var v) && v.Length > 0 ? v : null;
}
