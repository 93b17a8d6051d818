namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITransitAccountsAnonymousClient
    {
        /// <summary>
        /// Retrieve transit account (xtat) summaries. Any transit accounts (xtat) bound to the
        /// (ObbeZo) account are returned. Used for finding out what transit accounts are available.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TokenSummaryWithXtat>> RetrieveTransitAccountsAsync();
        
        /// <summary>
        /// Retrieve transit account (xtat) summaries. Any transit accounts (xtat) bound to the
        /// (ObbeZo) account are returned. Used for finding out what transit accounts are available.
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TokenSummaryWithXtat>> RetrieveTransitAccountsAsync(System.Threading.CancellationToken cancellationToken);

        /// <summary>Request an OV-pas (OV-pas) from Apple Wallet.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AppleOvPasResponse> RequestAppleOVPasAsync(AppleOvPasRequest requestData);
        
        /// <summary>Request an OV-pas (OV-pas) from Apple Wallet.</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AppleOvPasResponse> RequestAppleOVPasAsync(AppleOvPasRequest requestData, System.Threading.CancellationToken cancellationToken);

        /// <summary>Request an OV-pas (OV-pas) from Google Wallet.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GoogleOvPasResponse> RequestGoogleOVPasAsync(GoogleOvPasRequest requestData);

        /// <summary>Request an OV-pas (OV-pas) from Google Wallet.</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GoogleOvPasResponse> RequestGoogleOVPasAsync(GoogleOvPasRequest requestData, System.Threading.CancellationToken cancellationToken);

        /// <summary>Buy an OV-pas or order it for pick up</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PhysicalOvPasResponse> RequestPhysicalOvPasAsync(PhysicalOvPasRequest physicalOvPasRequest);

        /// <summary>Buy an OV-pas or order it for pick up</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PhysicalOvPasResponse> RequestPhysicalOvPasAsync(PhysicalOvPasRequest physicalOvPasRequest, System.Threading.CancellationToken cancellationToken);
    }
}
