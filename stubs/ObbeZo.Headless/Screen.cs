// Stand-in for the Android window and view handlers and the phone's animation ticker: the window gets a handler
// that draws nothing, so that pages and views find the app's services and an animation manager through it. The
// ticker reports animations as switched off (as a phone in battery-saver mode does), so they end at once.
// Each view gets a handler that draws nothing as it joins a visual tree, before it can load, as the Android
// renderer gives each view its platform view (what asks for one, e.g. SetSemanticFocus, finds it).
using System.Reflection;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Handlers;

namespace ObbeZo.Headless;

public sealed class Screen : ElementHandler<IWindow, object>
{
    private Screen() : base(new PropertyMapper<IWindow>())
    {
    }

    private static MauiContext _context;

    public static void Attach(Window window, MauiContext context, MainLoop loop)
    {
        // Visual-tree changes are reported only with MAUI's diagnostics switched on.
        AppContext.SetSwitch("Microsoft.Maui.RuntimeFeature.EnableDiagnostics", true);
        if (Interlocked.Exchange(ref _context, context) == null)
            VisualDiagnostics.VisualTreeChanged += (_, e) =>
            {
                if (e.Child is View { Handler: null } view)
                    view.Handler = new Blank(_context);
            };
        typeof(MauiContext).GetMethod("AddSpecific", BindingFlags.Instance | BindingFlags.NonPublic)!
            .MakeGenericMethod(typeof(IAnimationManager)).Invoke(context, [new AnimationManager(new Ticks(loop))]);
        var screen = new Screen();
        screen.SetMauiContext(context);
        window.Handler = screen;
    }

    protected override object CreatePlatformElement() => new();

    private sealed class Blank : ViewHandler<IView, object>
    {
        public Blank(IMauiContext context) : base(new PropertyMapper<IView>(), new CommandMapper<IView, IViewHandler>()) => SetMauiContext(context);

        protected override object CreatePlatformView() => new();
    }

    private sealed class Ticks(MainLoop loop) : Ticker
    {
        private IDispatcherTimer _timer;

        public override bool SystemEnabled => false;
        public override bool IsRunning => _timer?.IsRunning == true;

        public override void Start()
        {
            _timer = loop.CreateTimer();
            _timer.Interval = TimeSpan.FromMilliseconds(16);
            _timer.Tick += (_, _) => Fire?.Invoke();
            _timer.Start();
        }

        public override void Stop() => _timer?.Stop();
    }
}
