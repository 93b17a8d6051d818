// Stand-in for the Android window handler and the phone's animation ticker: the window gets a handler that
// draws nothing, so that pages and views find the app's services and an animation manager through it. The
// ticker reports animations as switched off (as a phone in battery-saver mode does), so they end at once.
using System.Reflection;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Handlers;

namespace ObbeZo.Headless;

public sealed class Screen : ElementHandler<IWindow, object>
{
    private Screen() : base(new PropertyMapper<IWindow>())
    {
    }

    public static void Attach(Window window, MauiContext context, MainLoop loop)
    {
        typeof(MauiContext).GetMethod("AddSpecific", BindingFlags.Instance | BindingFlags.NonPublic)!
            .MakeGenericMethod(typeof(IAnimationManager)).Invoke(context, [new AnimationManager(new Ticks(loop))]);
        var screen = new Screen();
        screen.SetMauiContext(context);
        window.Handler = screen;
    }

    protected override object CreatePlatformElement() => new();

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
