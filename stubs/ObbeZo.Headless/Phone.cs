// Stand-in for the Android host's start and run loop: sets the main thread and the Essentials, starts the
// back office (unless OBBEZO_BACKEND names one), builds the app, opens its window, then prints the page
// whenever the app has gone idle and runs the commands read from standard input until `quit` or its end.
using System.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;

namespace ObbeZo.Headless;

public static class Phone
{
    /// <param name="startBackend">starts the stand-in back office in this process and gives its address</param>
    /// <param name="createApp">builds the app pointed at the back office's address</param>
    /// <param name="connect">hooks the phone's commands to the built app (push notifications)</param>
    public static int Run(string[] args, Func<Uri> startBackend, Func<Uri, MauiApp> createApp, Action<MauiApp, Commands> connect = null)
    {
        var settings = new PhoneSettings(args);
        var loop = Install(settings);
        var backend = settings.Backend != null ? new Uri(settings.Backend) : startBackend();
        Console.WriteLine($"» back office at {backend}; app data in {settings.DataFolder}");

        var mauiApp = createApp(backend);
        var window = Open(mauiApp, loop);
        IWindow lifecycle = window;

        var renderer = new Renderer();
        var commands = new Commands(window, renderer);
        connect?.Invoke(mauiApp, commands);
        Pump(loop, settings.Quiet, window, renderer, commands);
        lifecycle.Deactivated();
        lifecycle.Stopped();
        lifecycle.Destroying();
        return 0;
    }

    /// <summary>Makes this thread the phone's main thread and installs the phone's Essentials.</summary>
    public static MainLoop Install(PhoneSettings settings)
    {
        var loop = new MainLoop();
        DispatcherProvider.SetCurrent(loop);
        Essentials.Install(settings, loop);
        return loop;
    }

    /// <summary>Creates the app's window on the phone's screen and starts it, as Android starts the activity.</summary>
    public static Window Open(MauiApp mauiApp, MainLoop loop)
    {
        var application = mauiApp.Services.GetRequiredService<IApplication>();
        var context = new MauiContext(mauiApp.Services);
        var window = (Window)application.CreateWindow(new ActivationState(context));
        Screen.Attach(window, context, loop);
        IWindow lifecycle = window;
        lifecycle.Created();
        lifecycle.Activated();
        lifecycle.Resumed();
        return window;
    }

    private static void Pump(MainLoop loop, TimeSpan quiet, Window window, Renderer renderer, Commands commands)
    {
        var echo = Console.IsInputRedirected;
        var input = Task.Run(Console.ReadLine);
        var still = Stopwatch.StartNew();
        var sincePrint = Stopwatch.StartNew();
        // The page the app opens on, before the app has run anything.
        var printed = renderer.Render(window);
        Console.Write("\n" + printed);
        var dirty = true;
        var force = false;
        // Work on the app's pool threads (the splash screen picks the start page there) keeps the phone busy too.
        var cpu = Process.GetCurrentProcess().TotalProcessorTime;
        while (true)
        {
            if (loop.RunOne(20))
            {
                still.Restart();
                dirty = true;
                if (sincePrint.Elapsed < TimeSpan.FromSeconds(10))
                    continue;
            }
            else if (loop.Waiting || still.Elapsed < quiet)
                continue;
            else if (Process.GetCurrentProcess().TotalProcessorTime - cpu > quiet / 4)
            {
                cpu = Process.GetCurrentProcess().TotalProcessorTime;
                still.Restart();
                continue;
            }
            if (dirty)
            {
                var page = renderer.Render(window);
                if (force || page != printed)
                    Console.Write("\n" + page);
                printed = page;
                dirty = force = false;
                sincePrint.Restart();
            }
            if (!input.IsCompleted || DateTime.UtcNow < commands.WaitUntil)
                continue;
            var line = input.Result;
            if (line == null || line.Trim() == "quit")
                return;
            if (echo)
                Console.WriteLine("> " + line);
            string answer;
            try
            {
                answer = commands.Execute(line);
            }
            catch (Exception e)
            {
                answer = $"!! {e.GetType().Name}: {e.Message}";
                Console.Error.WriteLine(e);
            }
            if (answer != null)
                Console.WriteLine(answer);
            input = Task.Run(Console.ReadLine);
            still.Restart();
            dirty = force = true;
        }
    }
}
