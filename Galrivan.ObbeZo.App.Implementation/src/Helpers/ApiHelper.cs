/*
 * Calls an async API until a caller-supplied predicate accepts the response, waiting between
 * attempts, and throws RetryException when every attempt is rejected.
 */
using Galrivan.ObbeZo.App.Implementation.Exceptions;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

public static class ApiHelper
{
    public static async Task<T> RetryApiCallAsync<T>(
        Func<Task<T>> apiCall,
        Func<T, bool> isFinalResponse,
        int maxRetryAttempts = DefaultMaxRetryAttempts,
        TimeSpan? retryInterval = null)
    {
        var attempts = 0;
        // The do-while always makes at least one call, even when maxRetryAttempts is zero or
        // negative; with the default of 10, at most 10 calls are made.
        do
        {
            T response = await apiCall().ConfigureAwait(false);
            if (isFinalResponse(response))
            {
                return response;
            }

            // The wait also follows the last rejected response, before the exception is thrown.
            await Task.Delay(retryInterval ?? DefaultRetryInterval).ConfigureAwait(false);
            attempts++;
        }
        while (attempts < maxRetryAttempts);

        throw new RetryException($"API call failed after {maxRetryAttempts} attempts");
    }

    private const int DefaultMaxRetryAttempts = 10;
    private static readonly TimeSpan DefaultRetryInterval = TimeSpan.FromSeconds(2);
}
