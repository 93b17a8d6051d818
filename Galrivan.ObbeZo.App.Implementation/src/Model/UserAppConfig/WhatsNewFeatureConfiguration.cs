namespace Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

/// <summary>
/// A What's New item the server has not yet seen the user read. A key that names no known
/// feature gets FeatureKey Unknown and is never shown.
/// </summary>
public class WhatsNewFeatureConfiguration
{
    public WhatsNewFeatureConfiguration(string key)
    {
        Key = key;
        FeatureKey = Enum.TryParse(key, true, out WhatsNewFeatureKey featureKey) ? featureKey : WhatsNewFeatureKey.Unknown;
    }

    public string Key { get; }

    public WhatsNewFeatureKey FeatureKey { get; }
}
