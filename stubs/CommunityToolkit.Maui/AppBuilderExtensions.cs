// Stand-in for CommunityToolkit.Maui's AppBuilderExtensions (not served here): the toolkit's start, called by the
// app's MauiProgram. The pages' XAML is read at run time, and its toolkit namespace is looked up in the loaded
// assemblies only; this call loads the toolkit. The stand-in has no handlers or services to register.
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
