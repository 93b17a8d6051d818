using Galrivan.ObbeZo.App.Implementation;

namespace Galrivan.ObbeZo.App.Forms.Pages.WhatsNew;

public static class WhatsNewConstants
{
    public const string UITestID_WhatsNewPageID = "WhatsNewPage";
    public const string UITestID_WhatsNewCloseButtonID = "WhatsNewCloseButton";
    public const string UITestID_WhatsNewBackButtonID = "WhatsNewBackButton";
    public const string UITestID_WhatsNewPrimaryButtonID = "WhatsNewPrimaryButton";

    public static readonly double ScreenWidth = Constants.ScreenWidth;

    /// <summary>
    /// The illustration scales with the width, as the other illustrations in Constants do.
    /// </summary>
    public static readonly double WhatsNewImageHeight = ScreenWidth * 1.2;
}
