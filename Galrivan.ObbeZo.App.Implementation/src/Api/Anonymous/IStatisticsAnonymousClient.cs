namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface IStatisticsAnonymousClient
    {
        /// <summary>Get user statistics</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<int> GetUserStatisticsAsync(string statisticsKey);

        /// <summary>Get user statistics</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<int> GetUserStatisticsAsync(string statisticsKey, System.Threading.CancellationToken cancellationToken);

        /// <summary>Get notification statistics</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<int> GetNotificationStatisticsAsync(string statisticsKey);

        /// <summary>Get notification statistics</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<int> GetNotificationStatisticsAsync(string statisticsKey, System.Threading.CancellationToken cancellationToken);

        /// <summary>Get customer token statistics</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AccountsTokens>> GetAccountsWithMultipleCardsLinkedStatisticsAsync(string statisticsKey);

        /// <summary>Get customer token statistics</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AccountsTokens>> GetAccountsWithMultipleCardsLinkedStatisticsAsync(string statisticsKey, System.Threading.CancellationToken cancellationToken);
    }
}
