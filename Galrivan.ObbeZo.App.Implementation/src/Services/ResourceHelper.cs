using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.App.Implementation.Services;

/// <summary>
/// Looks a key up in the app's resources (the design-system styles and colours); an unknown key
/// gives the default value.
/// </summary>
public class ResourceHelper : IResourceHelper
{
    public T GetResource<T>(string key) =>
        Application.Current?.Resources.TryGetValue(key, out var value) == true && value is T resource ? resource : default;
}
