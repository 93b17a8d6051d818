/*
 * Supplies light and dark pairs for what's-new pages: colors read from app resources, and image
 * file paths. Every property builds a new ThemeValue on each access, so colors are looked up again
 * each time.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;

public static class WhatsNewThemeValues
{
    public static ThemeValue<Microsoft.Maui.Graphics.Color> Green =>
        new(ColorResource("ObbeZoGreen500"), ColorResource("ObbeZoGreen600"));

    /// <summary>
    /// Yellow resolves the same resource key for light and dark.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static ThemeValue<Microsoft.Maui.Graphics.Color> Yellow =>
        new(ColorResource("ObbeZoYellow500"), ColorResource("ObbeZoYellow500"));

    [ExcludeFromCodeCoverage]
    public static ThemeValue<Microsoft.Maui.Graphics.Color> Blue =>
        new(ColorResource("ObbeZoBlue400"), ColorResource("ObbeZoBlue500"));

    /// <summary>
    /// Builds a pair from the given colors without any resource lookup.
    /// </summary>
    public static ThemeValue<Microsoft.Maui.Graphics.Color> Custom(Microsoft.Maui.Graphics.Color lightTheme
        , Microsoft.Maui.Graphics.Color darkTheme)
    {
        return new(lightTheme, darkTheme);
    }

    [ExcludeFromCodeCoverage]
    private static Microsoft.Maui.Graphics.Color ColorResource(string resourceKey)
    {
        return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current?.Resources?.MergedDictionaries?.Select(d => d[resourceKey])
            .FirstOrDefault();
    }

    public static ThemeValue<string?> CheckInNotificationAnimationSource =>
        new("WhatsNew/notifications_check_in_light.png", "WhatsNew/notifications_check_in_light.png");

    public static ThemeValue<string?> AddMultipleCardsImageSource =>
        new("WhatsNew/add_multiple_cards_light.png", "WhatsNew/add_multiple_cards_dark.png");

    public static ThemeValue<string?> ChangeOrderImageSource =>
        new("WhatsNew/change_order_light.png", "WhatsNew/change_order_dark.png");

    public static ThemeValue<string?> ExtrasImageSource =>
        new("WhatsNew/extras_light.png", "WhatsNew/extras_dark.png");

    public static ThemeValue<string?> HowItWorksImageSource =>
        new("WhatsNew/how_it_works_light.png", "WhatsNew/how_it_works_dark.png");

    public static ThemeValue<string?> AgeDiscountImageSource =>
        new("WhatsNew/age_discount_light.png", "WhatsNew/age_discount_dark.png");
}
