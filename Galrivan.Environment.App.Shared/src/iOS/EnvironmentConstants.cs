/*
 * Names the iOS app group and the key for the shared environment setting.
 */
namespace Galrivan.Environment.App.Shared.iOS;

public static class EnvironmentConstants
{
    public static readonly string SharedGroupName = "group.nl.galrivan.environment";
    
    public static readonly string SettingName = "environment";
}
