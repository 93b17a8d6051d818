/*
 * Passes token operations straight through to ITokensClient: reading details, saving
 * personalization, saving the display order of tokens, and withdrawing balance. Only the withdraw
 * call builds a request, from its separate arguments. The constructor rejects a null client, so
 * every method can rely on it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public class Tokens : ITokens
    {
        private readonly ITokensClient _tokensClient;

        public Tokens(ITokensClient tokensClient)
        {
            _tokensClient = tokensClient ?? throw new ArgumentNullException(nameof(tokensClient));
        }

        public Task<TokenDetails> RetrieveTokenDetailsAsync(Guid xbot)
        {
            return _tokensClient.GetTokenDetailsAsync(xbot);
        }

        public Task<TokenPersonalization> SavePersonalizationAsync(Guid xbot, TokenPersonalization personalization)
        {
            return _tokensClient.PutPersonalizationAsync(xbot, personalization);
        }

        /// <summary>
        /// The order is taken from the position of each Xbot in the list, and the client returns
        /// the personalizations together with that order.
        /// </summary>
        public Task<ICollection<TokenPersonalizationWithOrder>> SaveTokenOrderAsync(IList<Guid> xbots)
        {
            return _tokensClient.PutOrderAsync(xbots);
        }

        /// <summary>
        /// Amount, IBAN and account holder name go into one WithdrawBalanceRequest; the amount is
        /// passed on as given, with no check or unit conversion here.
        /// </summary>
        public Task WithdrawBalanceAsync(Guid xbot, int amount, string iban, string name)
        {
            return _tokensClient.WithdrawBalanceAsync(xbot, new WithdrawBalanceRequest { Amount = amount, Iban = iban, Name = name });
        }
    }
}
