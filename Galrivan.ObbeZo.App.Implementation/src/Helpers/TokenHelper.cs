using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

/// <summary>
/// Texts and icons for a card, from its medium type and how the user personalised it.
/// </summary>
public static class TokenHelper
{
    /// <summary>
    /// A digital or physical OV-pas: a closed-loop card sold by the transport company.
    /// </summary>
    public static bool IsEmvClt(MediumType? mediumType) =>
        mediumType is MediumType.DigitalEmvClt or MediumType.PhysicalEmvClt;

    public static bool MediumTypeIsOvChipKaartOrIsEmvClt(MediumType? mediumType) =>
        mediumType == MediumType.OvChipkaart || IsEmvClt(mediumType);

    /// <summary>
    /// An OV-pas is named by its kind; a bank card by how the user carries it (card, phone,
    /// watch), or as a payment card when that is unknown. Screen readers get the same text.
    /// </summary>
    public static string DetermineMediumTypeText(MediumType? mediumType, PersonalizedType? personalizedType, bool forAccessibility = false) =>
        mediumType switch
        {
            MediumType.DigitalEmvClt => AppResources.Wizard_BindToken_OvPasWhatTypePage_DigitalOvPas,
            MediumType.PhysicalEmvClt or MediumType.OvChipkaart => AppResources.Wizard_BindToken_OvPasWhatTypePage_PhysicalOvPas,
            _ => personalizedType.HasValue
                ? DeterminePersonalizedMediumTypeText(personalizedType.Value, forAccessibility)
                : AppResources.PaymentCard,
        };

    public static string DeterminePersonalizedMediumTypeText(PersonalizedType personalizedType, bool forAccessibility = false) =>
        personalizedType switch
        {
            PersonalizedType.Phone => AppResources.CardPersonalization_Smartphone,
            PersonalizedType.Watch => AppResources.CardPersonalization_Smartwatch,
            _ => AppResources.CardPersonalization_PhysicalCard,
        };

    /// <summary>
    /// A card without a name is called a payment card.
    /// </summary>
    public static string DetermineTokenName(string name) =>
        string.IsNullOrWhiteSpace(name) ? AppResources.PaymentCard : name;

    public static string DetermineTokenName(TokenPersonalization personalization) =>
        DetermineTokenName(personalization?.Name);

    public static string DetermineEndTokenServiceOrderReasonText(EndTokenReason reason, bool forAccessibility = false) =>
        reason == EndTokenReason.Damaged ? AppResources.EndTokenReason_Damaged : reason.ToString();

    /// <summary>
    /// The icon follows the medium; the active chip shows the same icon in its own colour.
    /// </summary>
    public static string DetermineTokenIcon(MediumType? mediumType, PersonalizedType? personalizedType, bool active) =>
        MediumTypeIsOvChipKaartOrIsEmvClt(mediumType)
            ? "ov_pas_outline_regular.png"
            : personalizedType switch
            {
                PersonalizedType.Phone => "phone_outline_regular.png",
                PersonalizedType.Watch => "watch_outline_regular.png",
                _ => "bankcard_outline_regular.png",
            };
}
