namespace Galrivan.ObbeZo.App.Content;

/// <summary>
/// Texts that pages use as fixed words, in the culture AppResources uses.
/// </summary>
public static class Localization
{
    public static string PaymentReceiptTitle => AppResources.Localization_PaymentReceiptTitle;
}
