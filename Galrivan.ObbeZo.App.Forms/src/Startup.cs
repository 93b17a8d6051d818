namespace Galrivan.ObbeZo.App.Forms;

/// <summary>
/// The app's services; MauiProgram.CreateMauiApp sets them, App.StartOrRestartApp a new scope of them, and pages
/// resolve their view models and services here.
/// </summary>
public static class Startup
{
    public static IServiceProvider ServiceProvider { get; set; }
}
