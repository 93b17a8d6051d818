namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface IPassengerAccountsAnonymousClient
    {
        /// <summary>Unbind transit account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UnbindTransitAccountAsync(System.Guid xtat);
        
        /// <summary>Unbind transit account</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UnbindTransitAccountAsync(System.Guid xtat, System.Threading.CancellationToken cancellationToken);

        /// <summary>Retrieve passenger account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetPassengerAccountResponseData> GetPassengerAccountAsync();
        
        /// <summary>Retrieve passenger account</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetPassengerAccountResponseData> GetPassengerAccountAsync(System.Threading.CancellationToken cancellationToken);

        /// <summary>Bind an OV-pas as a transit account</summary>
        /// <param name="cardNumber">The card number of the card</param>
        /// <param name="cardSequenceNumber">The card sequence number of the card</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PassengerAccountsResponseData> BindOvPasAsync(string cardNumber, string cardSequenceNumber);

        /// <summary>Bind an OV-pas as a transit account</summary>
        /// <param name="cardNumber">The card number of the card</param>
        /// <param name="cardSequenceNumber">The card sequence number of the card</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PassengerAccountsResponseData> BindOvPasAsync(string cardNumber, string cardSequenceNumber, System.Threading.CancellationToken cancellationToken);

        /// <summary>Binds a transit account based on an eToken (which contains information on the identification of a debit card in token format). The creditcard will be charged with 0.10 EUR.</summary>
        /// <param name="eToken">An encrypted token containing data pertaining to a debit card (such as pan). The token contains a json-string that looks like: {"ccData":{"stripedockedWalletId":"8ff16a03e2429ab9badb612d903da2cd69715436b3a8e19fe87d7f672a56fff5","pan":"420509720002300752","cardholderName":"TEST","expirationDate":"29.07.2024 23:04:33","moduleType":"ApplePay","cardLabel":"Visa Gold"},"transactionId":"EBAYV5OncWu7y/KwzlkQltE4sKhd9hTx"}</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PassengerAccountsResponseData> BindTransitAccountOfCardBasedOnPanAsync(string eToken);

        /// <summary>Binds a transit account based on an eToken (which contains information on the identification of a debit card in token format). The creditcard will be charged with 0.10 EUR.</summary>
        /// <param name="eToken">An encrypted token containing data pertaining to a debit card (such as pan). The token contains a json-string that looks like: {"ccData":{"stripedockedWalletId":"8ff16a03e2429ab9badb612d903da2cd69715436b3a8e19fe87d7f672a56fff5","pan":"420509720002300752","cardholderName":"TEST","expirationDate":"29.07.2024 23:04:33","moduleType":"ApplePay","cardLabel":"Visa Gold"},"transactionId":"EBAYV5OncWu7y/KwzlkQltE4sKhd9hTx"}</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PassengerAccountsResponseData> BindTransitAccountOfCardBasedOnPanAsync(string eToken, System.Threading.CancellationToken cancellationToken);

        /// <summary>Delete an user account</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeletePassengerAccountAsync(DeletePassengerAccountRequestData data);
        
        /// <summary>Delete an user account</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeletePassengerAccountAsync(DeletePassengerAccountRequestData data, System.Threading.CancellationToken cancellationToken);

        /// <summary>Binds a transit account based on a service reference id received from a payment token. It is used when the user recharges their balance with money (amount).</summary>
        /// <param name="serviceReferenceId">On credit card payments: The token in the query string. If balance topup is not asked, this field remains null.</param>
        /// <param name="amountInCents">On balance topups: the amount to topup in cents. If credit card is asked, this field remains null.</param>
        /// <returns>Ok.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PassengerAccountsResponseData> BindTransitAccountOfPaymentCardAsync(string serviceReferenceId, System.Nullable<int> amountInCents);

        /// <summary>Binds a transit account based on a service reference id received from a payment token. It is used when the user recharges their balance with money (amount).</summary>
        /// <param name="serviceReferenceId">On credit card payments: The token in the query string. If balance topup is not asked, this field remains null.</param>
        /// <param name="amountInCents">On balance topups: the amount to topup in cents. If credit card is asked, this field remains null.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Ok.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PassengerAccountsResponseData> BindTransitAccountOfPaymentCardAsync(string serviceReferenceId, System.Nullable<int> amountInCents, System.Threading.CancellationToken cancellationToken);
    }
}
