using Newtonsoft.Json;

namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface IAppConfigAnonymousClient
    {
        /// <summary>Retrieves application configuration information.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AppConfigResponseData> RetrieveAppConfigAsync();
        
        /// <summary>Retrieves application configuration information.</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AppConfigResponseData> RetrieveAppConfigAsync(System.Threading.CancellationToken cancellationToken);

        /// <summary>Updates the content state for the whatIsNew key.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutWhatIsNewKeyAsync(string key);

        /// <summary>Updates the content state for the whatIsNew key.</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutWhatIsNewKeyAsync(string key, System.Threading.CancellationToken cancellationToken);

        /// <summary>Updates the content state for the documentUpdates key.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutDocumentUpdatesKeyAsync(string key);

        /// <summary>Updates the content state for the documentUpdates key.</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutDocumentUpdatesKeyAsync(string key, System.Threading.CancellationToken cancellationToken);

        /// <summary>Retrieves application configuration information.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AppConfigResponseDataAnonymous> RetrieveAppConfig2Async();
        
        /// <summary>Retrieves application configuration information.</summary>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AppConfigResponseDataAnonymous> RetrieveAppConfig2Async(System.Threading.CancellationToken cancellationToken);

    }
}
