/*
 * Carries the state of binding a token: the card, its default personalization and the current
 * flow. SetPaymentCardAndDefaultTokenPersonalization sets the card and personalization together.
 * The flow can only change through SetBindTokenFlow, because its property has no setter.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IBindTokenContextService
{
    TokenSummaryWithXtat PaymentCard { get; set; }
    TokenPersonalization DefaultPersonalization { get; set; }

    BindTokenFlow CurrentBindTokenFlow { get; }

    void SetPaymentCardAndDefaultTokenPersonalization(
        TokenSummaryWithXtat paymentCard,
        TokenPersonalization defaultPersonalization);

    Task SetBindTokenFlow(BindTokenFlow bindTokenFlow);

    Task<bool> ShowPushNotificationPage();
}
