namespace Galrivan.ObbeZo.DesignSystem.Forms.Extensions;

public static class ResourceDictionaryExtensions
{
    /// <summary>
    /// Looks the key up in the dictionary and its merged dictionaries; a missing key or another
    /// type gives default.
    /// </summary>
    public static T GetResourceValue<T>(this ResourceDictionary resources, string key)
    {
        return resources.TryGetValue(key, out var value) && value is T typed ? typed : default;
    }
}
