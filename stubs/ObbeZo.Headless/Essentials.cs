// Stand-ins for the Android implementations of the MAUI Essentials the app calls (Preferences, DeviceInfo,
// DeviceDisplay, VersionTracking, AppInfo, Connectivity, Browser, Share, PhoneDialer, Clipboard,
// SemanticScreenReader, FileSystem, MainThread, Permissions). On plain net10.0 these throw until set; MAUI's internal
// SetDefault/SetCurrent/SetCustomImplementation members take them, called here by reflection. Permissions has no
// such setter: its platform permissions' CheckStatusAsync/RequestAsync are patched (Harmony) to the phone's own.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using HarmonyLib;
using Microsoft.Maui.Accessibility;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace ObbeZo.Headless;

public static class Essentials
{
    public static PhoneConnectivity Connectivity { get; private set; }
    public static PhoneBrowser Browser { get; private set; }

    public static void Install(PhoneSettings settings, MainLoop loop)
    {
        Directory.CreateDirectory(settings.DataFolder);
        var fileSystem = new PhoneFileSystem(settings.DataFolder);
        Connectivity = new PhoneConnectivity(!settings.Offline);
        Browser = new PhoneBrowser();
        var preferences = new FilePreferences(Path.Combine(settings.DataFolder, "preferences.json"));
        Set(typeof(MainThread), "SetCustomImplementation", new Func<bool>(() => !loop.IsDispatchRequired), new Action<Action>(a => loop.Dispatch(a)));
        Set(typeof(Preferences), "SetDefault", preferences);
        Set(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        Set(typeof(DeviceDisplay), "SetCurrent", new PhoneDisplay());
        Set(typeof(VersionTracking), "SetDefault", new PhoneVersionTracking(settings.AppVersion));
        Set(typeof(AppInfo), "SetCurrent", new PhoneAppInfo(settings.AppVersion));
        Set(typeof(Microsoft.Maui.Networking.Connectivity), "SetCurrent", Connectivity);
        Set(typeof(Microsoft.Maui.ApplicationModel.Browser), "SetDefault", Browser);
        Set(typeof(Share), "SetDefault", new PhoneShare());
        Set(typeof(PhoneDialer), "SetDefault", new PhoneCalls());
        Set(typeof(Clipboard), "SetDefault", new PhoneClipboard());
        Set(typeof(SemanticScreenReader), "SetDefault", new PhoneScreenReader());
        Set(typeof(FileSystem), "SetCurrent", fileSystem);
        Microsoft.Maui.Controls.DependencyService.Register<Microsoft.Maui.Controls.Internals.IFontNamedSizeService, PhoneFontSizes>();
        PhonePermissions.Install();
    }

    /// <summary>What the phone shows outside the app's pages (share sheet, dialer, toasts…).</summary>
    public static void Show(string text)
    {
        Console.WriteLine("» " + text);
        Shown?.Invoke(text);
    }

    /// <summary>What the phone showed outside the app (toasts, notifications, browser, store).</summary>
    public static event Action<string> Shown;

    private static void Set(Type type, string setter, params object[] values) =>
        type.GetMethod(setter, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)!.Invoke(null, values);
}


/// <summary>Android's SharedPreferences: kept in a JSON file, one table per shared name.</summary>
public sealed class FilePreferences(string file) : IPreferences
{
    private readonly Dictionary<string, Dictionary<string, string>> _tables =
        File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file)) : new();

    public bool ContainsKey(string key, string sharedName = null) => Table(sharedName).ContainsKey(key);

    public void Remove(string key, string sharedName = null)
    {
        Table(sharedName).Remove(key);
        Save();
    }

    public void Clear(string sharedName = null)
    {
        Table(sharedName).Clear();
        Save();
    }

    /// <summary>
    /// Any value that Convert.ToString can write is stored here, and Get reads back any type that
    /// Convert.ChangeType handles, where MAUI's Preferences throws NotSupportedException for types
    /// outside its supported set.
    /// </summary>
    public void Set<T>(string key, T value, string sharedName = null)
    {
        if (value == null)
            Table(sharedName).Remove(key);
        else
            Table(sharedName)[key] = value switch
            {
                DateTime d => d.ToString("O", CultureInfo.InvariantCulture),
                DateTimeOffset d => d.ToString("O", CultureInfo.InvariantCulture),
                _ => Convert.ToString(value, CultureInfo.InvariantCulture),
            };
        Save();
    }

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        if (!Table(sharedName).TryGetValue(key, out var text))
            return defaultValue;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        if (type == typeof(DateTime))
            return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        if (type == typeof(DateTimeOffset))
            return (T)(object)DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
        return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private Dictionary<string, string> Table(string sharedName)
    {
        sharedName ??= "";
        if (!_tables.TryGetValue(sharedName, out var table))
            _tables[sharedName] = table = new();
        return table;
    }

    private void Save() => File.WriteAllText(file, JsonSerializer.Serialize(_tables));
}

public sealed class PhoneDeviceInfo : IDeviceInfo
{
    public string Model => "Headless";
    public string Manufacturer => "ObbeZo";
    public string Name => "Headless phone";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;
}

/// <summary>A 1080×2400 phone screen at density 2.75 (about 393 by 873 units), upright.</summary>
public sealed class PhoneDisplay : IDeviceDisplay
{
    /// <summary>
    /// Setting it here only stores the flag, whereas MAUI on Android sets the window's
    /// keep-screen-on flag.
    /// </summary>
    public bool KeepScreenOn { get; set; }
    /// <summary>
    /// The screen is fixed at these values, unlike MAUI, which reads the phone's real screen size,
    /// density, orientation and refresh rate.
    /// </summary>
    public DisplayInfo MainDisplayInfo => new(1080, 2400, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);
    /// <summary>
    /// Handlers are dropped and the event never fires, unlike MAUI, which raises it when the screen
    /// turns or its metrics change.
    /// </summary>
    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged { add { } remove { } }
}

/// <summary>Only the installed version is known: the phone stand-in keeps no launch history.</summary>
public sealed class PhoneVersionTracking(string version) : IVersionTracking
{
    /// <summary>
    /// Track records nothing and every first-launch check gives false, whereas MAUI's
    /// VersionTracking keeps past versions and builds in preferences and reports a first launch.
    /// </summary>
    public void Track() { }
    public bool IsFirstLaunchForVersion(string version) => false;
    public bool IsFirstLaunchForBuild(string build) => false;
    public bool IsFirstLaunchEver => false;
    public bool IsFirstLaunchForCurrentVersion => false;
    public bool IsFirstLaunchForCurrentBuild => false;
    public string CurrentVersion => version;
    public string CurrentBuild => version;
    public string PreviousVersion => null;
    public string PreviousBuild => null;
    public string FirstInstalledVersion => version;
    public string FirstInstalledBuild => version;
    public IReadOnlyList<string> VersionHistory => [version];
    public IReadOnlyList<string> BuildHistory => [version];
}

public sealed class PhoneAppInfo(string version) : IAppInfo
{
    public string PackageName => "com.galrivan.obbezo";
    public string Name => "ObbeZo";
    public string VersionString => version;
    public Version Version => Version.TryParse(version, out var v) ? v : new Version(1, 0);
    public string BuildString => version;
    public void ShowSettingsUI() => Essentials.Show("the phone's settings for the app are opened");
    /// <summary>
    /// The theme is always Light here, where MAUI follows the phone's light or dark setting.
    /// </summary>
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

/// <summary>Online through Wi-Fi, until the `offline` command.</summary>
public sealed class PhoneConnectivity(bool online) : IConnectivity
{
    public NetworkAccess NetworkAccess => online ? NetworkAccess.Internet : NetworkAccess.None;
    public IEnumerable<ConnectionProfile> ConnectionProfiles => online ? [ConnectionProfile.WiFi] : [];
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    public void SetOnline(bool value)
    {
        online = value;
        ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
    }
}

/// <summary>Records the page the app opened, so the `browser` command can act on it.</summary>
public sealed class PhoneBrowser : IBrowser
{
    public Uri Opened { get; set; }

    /// <summary>
    /// Nothing is launched and the call gives true at once, unlike MAUI, which opens the system
    /// browser or a custom tab.
    /// </summary>
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        Opened = uri;
        Essentials.Show($"browser opened {uri} (browser complete|cancel|fill NAME=VALUE…)");
        return Task.FromResult(true);
    }
}

public sealed class PhoneShare : IShare
{
    public Task RequestAsync(ShareTextRequest request) => Shown($"share text \"{request.Title}\": {request.Text} {request.Uri}");
    public Task RequestAsync(ShareFileRequest request) => Shown($"share file \"{request.Title}\": {request.File.FullPath}");
    public Task RequestAsync(ShareMultipleFilesRequest request) =>
        Shown($"share files \"{request.Title}\": {string.Join(", ", request.Files.Select(f => f.FullPath))}");

    private static Task Shown(string text)
    {
        Essentials.Show(text);
        return Task.CompletedTask;
    }
}

public sealed class PhoneCalls : IPhoneDialer
{
    public bool IsSupported => true;
    public void Open(string number) => Essentials.Show($"dialler opened with {number}");
}

public sealed class PhoneClipboard : IClipboard
{
    private string _text;

    public bool HasText => !string.IsNullOrEmpty(_text);
    public event EventHandler<EventArgs> ClipboardContentChanged;
    public Task<string> GetTextAsync() => Task.FromResult(_text);

    public Task SetTextAsync(string text)
    {
        _text = text;
        Essentials.Show($"copied to the clipboard: {text}");
        ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
        return Task.CompletedTask;
    }
}

public sealed class PhoneScreenReader : ISemanticScreenReader
{
    public void Announce(string text) => Essentials.Show($"screen reader: {text}");
}

/// <summary>The app's private storage under the data folder; package files are beside the program.</summary>
public sealed class PhoneFileSystem(string folder) : IFileSystem
{
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(folder, "cache")).FullName;
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(folder, "files")).FullName;
    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

/// <summary>
/// Android's runtime permissions: what the user gave is kept with the phone's settings; a permission not given reads
/// Denied, and a request asks the user (`alert Allow` / `alert Don't allow`).
/// </summary>
public static class PhonePermissions
{
    private const string Id = "ObbeZo.Headless.Permissions";

    public static void Install()
    {
        if (Harmony.HasAnyPatches(Id))
            return;
        var harmony = new Harmony(Id);
        var type = typeof(Permissions.BasePlatformPermission);
        harmony.Patch(type.GetMethod(nameof(Permissions.BasePlatformPermission.CheckStatusAsync)), new HarmonyMethod(typeof(PhonePermissions), nameof(Check)));
        harmony.Patch(type.GetMethod(nameof(Permissions.BasePlatformPermission.RequestAsync)), new HarmonyMethod(typeof(PhonePermissions), nameof(Request)));
    }

    private static bool Check(Permissions.BasePermission __instance, ref Task<PermissionStatus> __result)
    {
        __result = Task.FromResult(Status(__instance));
        return false;
    }

    private static bool Request(Permissions.BasePermission __instance, ref Task<PermissionStatus> __result)
    {
        __result = Status(__instance) == PermissionStatus.Granted ? Task.FromResult(PermissionStatus.Granted) : Ask(__instance);
        return false;
    }

    private static async Task<PermissionStatus> Ask(Permissions.BasePermission permission)
    {
        var name = permission.GetType().Name;
        var granted = await Alerts.Ask($"Allow ObbeZo to use the {name.ToLowerInvariant()}?", "Allow", "Don't allow") == "Allow";
        Preferences.Set("Permission." + name, granted, "phone");
        return Status(permission);
    }

    private static PermissionStatus Status(Permissions.BasePermission permission) =>
        Preferences.Get("Permission." + permission.GetType().Name, false, "phone") ? PermissionStatus.Granted : PermissionStatus.Denied;
}
