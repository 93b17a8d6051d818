/*
 * Exposes the payment card list and the selected card. Its events are named for the start, failure
 * and completion of card retrieval and for changes to the selection.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface ITransitAccounts
{
    event EventHandler RetrievingPaymentCards;
    event EventHandler RetrievingPaymentCardsFailed;
    event EventHandler SelectedPaymentCardChanged;
    event EventHandler RetrievedPaymentCards;

    TokenSummaryWithXtat SelectedPaymentCard { get; }

    List<TokenSummaryWithXtat> PaymentCards { get; }

    Task<TokenSummaryWithXtat> RetrievePaymentCardsAsync();

    Task<TokenSummaryWithXtat> RetrievePaymentCardWithoutEventsAsync();

    public void SelectPaymentCard(TokenSummaryWithXtat paymentCard);

    /// <summary>
    /// A card can also be selected by its xbot instead of by passing the card object.
    /// </summary>
    void SelectPaymentCardByXbot(Guid xbot);

    /// <summary>
    /// Requests to add an OV-pas to a Google or Apple wallet also go through this interface.
    /// </summary>
    Task<GoogleOvPasResponse> RequestGoogleOvPasAsync(GoogleOvPasRequest request);
    Task<AppleOvPasResponse> RequestAppleOvPasAsync(AppleOvPasRequest request);
}
