/*
 * Runs asynchronous work on a thread-pool thread with a cancellation token, where each new run or
 * a call to Cancel signals cancellation to the previous run. Cancellation ends quietly, and any
 * other failure goes to an optional callback and is then rethrown to the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls
{
    /// <summary>
    /// base class for cancellable commands.
    /// </summary>
    public class CancellableCommand : Command, IDisposable
    {
        /// <summary>
        /// Replaced on every Cancel, so only the most recent run holds a live token.
        /// </summary>
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();

        public CancellableCommand(Action<object> trigger) : base(trigger)
        {
        }

        /// <summary>
        /// Executes the given task on a background thread.
        /// </summary>
        public async System.Threading.Tasks.Task RunOnBackGroundThread(Func<CancellationToken, System.Threading.Tasks.Task> task, Action<Exception> onException = null)
        {
            try
            {
                // Signals the prior run before taking a token from the fresh source.
                Cancel();
                var token = _tokenSource.Token;
                if (token.IsCancellationRequested) return;

                // If the token is cancelled before the delegate starts, awaiting throws
                // OperationCanceledException, which the outer catch swallows.
                await System.Threading.Tasks.Task.Run(async () =>
                {
                    try
                    {
                        await task(token);
                    }
                    catch (OperationCanceledException)
                    {
                        //ignore
                    }
                    catch (Exception e)
                    {
                        onException?.Invoke(e);
                        // Rethrowing lets the awaiting caller observe the failure after the
                        // callback runs.
                        throw;
                    }
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Cancel()
        {
            _tokenSource?.Cancel();
            _tokenSource = new CancellationTokenSource();
        }

        [ExcludeFromCodeCoverage]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [ExcludeFromCodeCoverage]
        protected virtual void Dispose(bool disposing)
        {
            // Disposes only the current source.
            if (disposing) _tokenSource?.Dispose();
        }
    }
}
