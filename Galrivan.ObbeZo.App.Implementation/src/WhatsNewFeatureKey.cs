/*
 * Unknown comes first, so the enum's default value 0 means Unknown.
 */
namespace Galrivan.ObbeZo.App.Implementation
{
    public enum WhatsNewFeatureKey
    {
        Unknown,
        Settings,
        TripNotifications,
        MultipleTokens,
        AgeDiscount,
    }
}
