namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITokensAnonymousClient
    {
        /// <summary>Retrieves details about a token. This method only confirms presence of the token in OV-chipkaart backend. It does not confirm the token is matching the requested subscriber.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TokenDetails> GetTokenDetailsAsync(System.Guid xbot);
        
        /// <summary>Retrieves details about a token. This method only confirms presence of the token in OV-chipkaart backend. It does not confirm the token is matching the requested subscriber.</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TokenDetails> GetTokenDetailsAsync(System.Guid xbot, System.Threading.CancellationToken cancellationToken);

        /// <summary>Update the personalization of a specific transit account (also stored in token cache).</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TokenPersonalization> PutPersonalizationAsync(System.Guid xbot, TokenPersonalization personalization);

        /// <summary>Update the personalization of a specific transit account (also stored in token cache).</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TokenPersonalization> PutPersonalizationAsync(System.Guid xbot, TokenPersonalization personalization, System.Threading.CancellationToken cancellationToken);

        /// <summary>Update the order of transit accounts, by the specified order of Xbots. Possible response status codes are:
        /// 
        /// - 200 OK: The new order has been saved. The entire new ordered set of transit accounts is returned.
        /// 
        /// - 412 Precondition Failed (no content): The supplied Xbots do not correspond one-to-one with the Xbots of the user's transit accounts.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TokenPersonalizationWithOrder>> PutOrderAsync(System.Collections.Generic.IEnumerable<System.Guid> orderedXbots);

        /// <summary>Update the order of transit accounts, by the specified order of Xbots. Possible response status codes are:
        /// 
        /// - 200 OK: The new order has been saved. The entire new ordered set of transit accounts is returned.
        /// 
        /// - 412 Precondition Failed (no content): The supplied Xbots do not correspond one-to-one with the Xbots of the user's transit accounts.
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TokenPersonalizationWithOrder>> PutOrderAsync(System.Collections.Generic.IEnumerable<System.Guid> orderedXbots, System.Threading.CancellationToken cancellationToken);

        /// <summary>Check if a token does not yet have a record of an active trip; to be used for creating a new trip. Api call updates the trip registration if outdated before check</summary>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CheckNoOpenTripsForXbotAsync(System.Guid xbot);

        /// <summary>Check if a token does not yet have a record of an active trip; to be used for creating a new trip. Api call updates the trip registration if outdated before check</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CheckNoOpenTripsForXbotAsync(System.Guid xbot, System.Threading.CancellationToken cancellationToken);
    }
}
