// Stand-in for the Android window and view handlers and the phone's animation ticker: the window gets a handler
// that draws nothing, so that pages and views find the app's services and an animation manager through it, and
// every view that joins the window gets one with a platform view (e.g. to take the screen reader's focus). The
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
        window.DescendantAdded += (_, e) => Plain.Attach(e.Element, context);
    }

    protected override object CreatePlatformElement() => new();

    private sealed class Plain() : ViewHandler<IView, object>(new PropertyMapper<IView>())
    {
        public static void Attach(Element element, IMauiContext context)
        {
            if (element is not View { Handler: null } view)
                return;
            var handler = new Plain();
            handler.SetMauiContext(context);
            view.Handler = handler;
        }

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
