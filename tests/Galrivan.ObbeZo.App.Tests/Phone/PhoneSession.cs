using System.Diagnostics;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms;
using Microsoft.Maui.Controls;
using ObbeZo.Api.StandIn;
using ObbeZo.Headless;
using ObbeZo.Headless.AppServices;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Phone;

/// <summary>The app's tests that boot the app share MAUI's static state, so they run one at a time.</summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class PhoneCollection
{
    public const string Name = "Phone";
}

/// <summary>
/// The app started as the phone stand-in starts it (fresh data folder, the stand-in back office on a free port),
/// driven by the phone's own commands; each command waits until the app is idle and gives the screen as the phone prints it.
/// </summary>
public sealed class PhoneSession
{
    public MainLoop Loop { get; }
    public Uri Backend { get; }
    public Window Window { get; }
    public Commands Commands { get; }
    private readonly Renderer _renderer = new();

    private PhoneSession(MainLoop loop, Uri backend, Window window, Action<global::Microsoft.Maui.Hosting.MauiApp, Commands> connect, global::Microsoft.Maui.Hosting.MauiApp app)
    {
        Loop = loop;
        Backend = backend;
        Window = window;
        Commands = new Commands(window, _renderer);
        connect(app, Commands);
        WaitUntilIdle();
    }

    /// <param name="prepare">runs on the phone before the app is built (e.g. to set preferences)</param>
    /// <param name="settings">the phone's settings (NAME=value, as PhoneSettings reads them)</param>
    public static PhoneSession Start(Action prepare = null, params string[] settings)
    {
        var phoneSettings = new PhoneSettings([$"OBBEZO_DATA={Directory.CreateTempSubdirectory().FullName}", .. settings]);
        var loop = global::ObbeZo.Headless.Phone.Install(phoneSettings);
        prepare?.Invoke();
        // OBBEZO_BACKEND: the next start of the app against the back office an earlier session started.
        var backend = new Uri(phoneSettings.Backend ?? Task.Run(() => StandInBackend.StartAsync()).GetAwaiter().GetResult());
        var app = MauiProgram.CreateMauiApp(builder => PhoneServices.Register(builder, backend));
        var window = global::ObbeZo.Headless.Phone.Open(app, loop);
        return new PhoneSession(loop, backend, window, PhoneServices.Connect, app);
    }

    /// <summary>The page the phone shows.</summary>
    public Page Page => Renderer.ShownPage(Renderer.TopPage(Window));

    /// <summary>The screen as the phone prints it.</summary>
    public string Screen => _renderer.Render(Window);

    /// <summary>Runs one of the phone's commands (tap N, type N TEXT, alert BUTTON, …) and gives the screen once the app is idle.</summary>
    public string Do(string command)
    {
        var answer = Commands.Execute(command);
        while (DateTime.UtcNow < Commands.WaitUntil)
            Loop.RunOne(20);
        WaitUntilIdle();
        return answer + "\n" + Screen;
    }

    /// <summary>Taps the first numbered element whose printed line, or a line printed inside it, holds the text.</summary>
    public string Tap(string text)
    {
        string numbered = null;
        foreach (var line in Screen.Split('\n'))
        {
            var trimmed = line.TrimStart();
            if (trimmed.StartsWith('['))
                numbered = trimmed;
            else if (!line.StartsWith(' '))
                numbered = null;
            if (numbered != null && line.Contains(text, StringComparison.Ordinal))
                return Do("tap " + numbered[1..numbered.IndexOf(']')]);
        }
        throw new InvalidOperationException($"nothing to tap with \"{text}\" on\n{Screen}");
    }

    /// <summary>Signs in from the identity page, then closes what the app shows first (changed terms, what's new) by their last button.</summary>
    public PhoneSession SignIn(string email = "rider@example.com")
    {
        Tap(AppResources.IdentityPage_SignInAction);
        Do("alert " + email);
        for (var i = 0; i < 5 && Window.Navigation.ModalStack.Count > 0; i++)
            Do($"tap {Screen.Split('\n').Count(line => line.TrimStart().StartsWith('['))}");
        return this;
    }

    public void WaitUntilIdle(double seconds = 30)
    {
        var clock = Stopwatch.StartNew();
        var still = Stopwatch.StartNew();
        var cpu = Process.GetCurrentProcess().TotalProcessorTime;
        while (clock.Elapsed < TimeSpan.FromSeconds(seconds))
        {
            if (Loop.RunOne(20) || Loop.Waiting)
                still.Restart();
            else if (still.Elapsed > TimeSpan.FromMilliseconds(400))
            {
                var now = Process.GetCurrentProcess().TotalProcessorTime;
                if (now - cpu < TimeSpan.FromMilliseconds(100))
                    return;
                cpu = now;
                still.Restart();
            }
        }
    }
}
