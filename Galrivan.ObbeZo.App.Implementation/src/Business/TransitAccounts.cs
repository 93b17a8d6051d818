/*
 * Keeps the signed-in user's payment cards and the selected one, loaded from
 * ITransitAccountsClient. Each retrieval replaces PaymentCards and picks a card in
 * ProcessPaymentCards. Sign-in starts a background retrieval and sign-out clears everything,
 * through handlers subscribed in the constructor. Listeners follow progress through four events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Client.Authentication;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Authentication;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public class TransitAccounts : ITransitAccounts
    {
        private readonly ITransitAccountsClient _transitAccountsClient;
        /// <summary>
        /// Xbot requested before its card was loaded. The next ProcessPaymentCards call uses it up,
        /// whether or not a card matches.
        /// </summary>
        private Guid? _paymentCardToSelectWithXbot;

        public List<TokenSummaryWithXtat> PaymentCards { get; } = [];

        public TransitAccounts(ITransitAccountsClient transitAccountsClient, IAuthenticationService authenticationService)
        {
            _transitAccountsClient = transitAccountsClient ?? throw new ArgumentNullException(nameof(transitAccountsClient));
            if (authenticationService == null)
            {
                throw new ArgumentNullException(nameof(authenticationService));
            }

            authenticationService.UserSignedInInteractively += AuthenticationService_UserSignedInInteractively;
            authenticationService.UserSignedOut += AuthenticationService_UserLoggedOut;
        }

        public event EventHandler RetrievingPaymentCards;
        public event EventHandler RetrievingPaymentCardsFailed;
        public event EventHandler SelectedPaymentCardChanged;
        public event EventHandler RetrievedPaymentCards;

        public TokenSummaryWithXtat SelectedPaymentCard { get; private set; }

        /// <summary>
        /// Raises RetrievingPaymentCards, then SelectedPaymentCardChanged and RetrievedPaymentCards
        /// on success. Because of ConfigureAwait(false), the later events can fire off the caller's
        /// thread. If the client call fails, the error goes to App Center, PaymentCards is left as
        /// it was, the selection becomes null without SelectedPaymentCardChanged, and null is
        /// returned.
        /// </summary>
        public async Task<TokenSummaryWithXtat> RetrievePaymentCardsAsync()
        {
            try
            {
                RetrievingPaymentCards?.Invoke(this, EventArgs.Empty);
                var paymentCards = await _transitAccountsClient.RetrieveTransitAccountsAsync().ConfigureAwait(false);
                var mostRelevantToken = ProcessPaymentCards(paymentCards);
                SelectPaymentCard(mostRelevantToken);
                RetrievedPaymentCards?.Invoke(this, EventArgs.Empty);
                return mostRelevantToken;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                SelectedPaymentCard = null;
                RetrievingPaymentCardsFailed?.Invoke(this, EventArgs.Empty);
            }

            return null;
        }

        /// <summary>
        /// Same loading and choice as RetrievePaymentCardsAsync, but it assigns SelectedPaymentCard
        /// directly, so no event fires. It still replaces PaymentCards and uses up a pending Xbot.
        /// </summary>
        public async Task<TokenSummaryWithXtat> RetrievePaymentCardWithoutEventsAsync()
        {
            try
            {
                var tokens = await _transitAccountsClient.RetrieveTransitAccountsAsync().ConfigureAwait(false);
                var mostRelevantToken = ProcessPaymentCards(tokens);
                SelectedPaymentCard = mostRelevantToken;
                return mostRelevantToken;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                SelectedPaymentCard = null;
            }

            return null;
        }

        /// <summary>
        /// Example: after SelectPaymentCardByXbot(B) while the list is empty, a retrieval of cards
        /// A and B returns B. A later retrieval returns the card with B's Xtat, or A if that card
        /// is gone. An empty result gives null.
        /// </summary>
        private TokenSummaryWithXtat ProcessPaymentCards(ICollection<TokenSummaryWithXtat> paymentCards)
        {
            PaymentCards.Clear();
            PaymentCards.AddRange(paymentCards.ToList());

            TokenSummaryWithXtat mostRelevantToken = null;
            if (_paymentCardToSelectWithXbot.HasValue)
            {
                mostRelevantToken = paymentCards.FirstOrDefault(x => x.Xbot == _paymentCardToSelectWithXbot);
                _paymentCardToSelectWithXbot = null;
            }
            else
            {
                // Try to select the payment card that is already selected (e.g. from the app resuming)
                mostRelevantToken = paymentCards.FirstOrDefault(x => x.Xtat == SelectedPaymentCard?.Xtat);
            }
            if (mostRelevantToken == null)
            {
                // Select first item if relevant is not found
                mostRelevantToken = paymentCards.FirstOrDefault();
            }

            return mostRelevantToken;
        }

        public void SelectPaymentCard(TokenSummaryWithXtat paymentCard)
        {
            SelectedPaymentCard = paymentCard;
            SelectedPaymentCardChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// When the card is not loaded yet, nothing is selected and no event fires now; the next
        /// retrieval applies the Xbot.
        /// </summary>
        public void SelectPaymentCardByXbot(Guid xbot)
        {
            var paymentCard = PaymentCards.Find(x => x.Xbot == xbot);
            if (paymentCard != null)
            {
                SelectPaymentCard(paymentCard);
            }
            else
            {
                _paymentCardToSelectWithXbot = xbot;
            }
        }

        public async Task<GoogleOvPasResponse> RequestGoogleOvPasAsync(GoogleOvPasRequest request)
        {
            return await _transitAccountsClient.RequestGoogleOVPasAsync(request).ConfigureAwait(false);
        }

        public async Task<AppleOvPasResponse> RequestAppleOvPasAsync(AppleOvPasRequest request)
        {
            return await _transitAccountsClient.RequestAppleOVPasAsync(request).ConfigureAwait(false);
        }

        private void AuthenticationService_UserSignedInInteractively(object sender, EventArgs e)
        {
            // The task is discarded, so results reach listeners only through events.
            // RetrievePaymentCardsAsync catches its own exceptions.
            _ = Task.Run(() => RetrievePaymentCardsAsync());
        }

        private void AuthenticationService_UserLoggedOut(object sender, EventArgs e)
        {
            // A pending Xbot is not cleared here and still applies to the next retrieval after
            // signing in again.
            SelectedPaymentCard = null;
            PaymentCards.Clear();
            SelectedPaymentCardChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
