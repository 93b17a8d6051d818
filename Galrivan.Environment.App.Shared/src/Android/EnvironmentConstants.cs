/*
 * Holds the authority and content URI that identify the Android content provider for the
 * environment setting.
 */
namespace Galrivan.Environment.App.Shared.Android;

public static class EnvironmentConstants
{
    public const string Authority = "galrivan.environment";

    private const string Slash = "/";
    public static readonly string EnvironmentContentProvider_BasePath = "environment";
    public static readonly string EnvironmentContentProvider_ContentUri = "content://" + Authority + Slash + EnvironmentContentProvider_BasePath;

    public const int GetEnvironment = 0;
    
}
