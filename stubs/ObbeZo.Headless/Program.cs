// Stand-in for the Android host (MainApplication/MainActivity): starts the app on the phone stand-in.
using Galrivan.ObbeZo.App.Forms;
using ObbeZo.Api.StandIn;
using ObbeZo.Headless.AppServices;

namespace ObbeZo.Headless;

public static class Program
{
    public static int Main(string[] args) =>
        Phone.Run(args,
            // Off the main thread: the phone's main loop is not running yet to take the server's continuations.
            () => new Uri(Task.Run(() => StandInBackend.StartAsync()).GetAwaiter().GetResult()),
            backend => MauiProgram.CreateMauiApp(builder => PhoneServices.Register(builder, backend)),
            PhoneServices.Connect);
}
