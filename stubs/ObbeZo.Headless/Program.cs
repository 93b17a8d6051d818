// Stand-in for the Android host (MainApplication/MainActivity): starts the app on the phone stand-in.
namespace ObbeZo.Headless;

public static class Program
{
    public static int Main(string[] args)
    {
        // TODO(app): when Galrivan.ObbeZo.App.Forms compiles, add to the csproj
        //   <ProjectReference Include="../../004_GalrivanObbeZoAppFormsPages/Galrivan.ObbeZo.App.Forms.csproj" />
        // and <Compile Remove="AppServices/**" /> goes; then replace the two lines below with:
        //   return Phone.Run(args, backend => Galrivan.ObbeZo.App.Forms.MauiProgram.CreateMauiApp(
        //       builder => AppServices.PhoneServices.Register(builder, backend)));
        Console.Error.WriteLine("ObbeZo.Headless: the app is not wired in yet (see Program.cs).");
        return 1;
    }
}
