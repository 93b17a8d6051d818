namespace Galrivan.ObbeZo.App.Content;

/// <summary>
/// Texts shared by design-system patterns, in the culture AppResources uses.
/// </summary>
public static class TextContent
{
    public static string InfoMessageSafeDataProcessing => AppResources.TextContent_InfoMessageSafeDataProcessing;
    public static string ProductCardSafeDataProcessing => AppResources.TextContent_ProductCardSafeDataProcessing;
}
