using Galrivan.ObbeZo.DesignSystem.Forms.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Extensions;

public static class ResourceDictionaryHelper
{
    /// <summary>
    /// Looks the key up in the application's resources (and their merged dictionaries).
    /// </summary>
    public static T GetResourceValue<T>(string key)
    {
        return Application.Current.Resources.GetResourceValue<T>(key);
    }
}
