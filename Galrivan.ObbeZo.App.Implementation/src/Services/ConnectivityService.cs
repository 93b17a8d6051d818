/*
 * Watches network access by polling the platform connectivity every five seconds on a background
 * task started in the constructor. When the value differs from the last one seen, it executes the
 * NetworkAccessChanged command with the new NetworkAccess. Dispose cancels the polling.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Networking;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class ConnectivityService : IConnectivityService, IDisposable {
    private readonly IConnectivity _connectivity;

    private readonly CancellationTokenSource _cancellationTokenSource;

    private NetworkAccess _previousNetworkAccess;

    private const int RetryDelayInMilliseconds = 5000;

    public NetworkAccess NetworkAccess => _connectivity.NetworkAccess;

    /// <summary>
    /// Only None and Local count as offline. Internet, ConstrainedInternet and Unknown all report
    /// true.
    /// </summary>
    public bool HasInternetAccess => NetworkAccess switch {
        NetworkAccess.None => false,
        NetworkAccess.Local => false,
        _ => true,
    };

    /// <summary>
    /// Executed from the polling task on a thread-pool thread, not the main thread. Handlers that
    /// touch UI must marshal back themselves. It may be set after construction, as it is read on
    /// each poll.
    /// </summary>
    public ICommand NetworkAccessChanged { get; set; }

    public ConnectivityService(IConnectivity connectivity) {
        _connectivity = connectivity;
        _cancellationTokenSource = new CancellationTokenSource();
        // Seeding with the current value means no change is reported for the state at startup,
        // only for later transitions.
        _previousNetworkAccess = connectivity.NetworkAccess;
        _ = Task.Run(async delegate {
            await DoWork(_cancellationTokenSource.Token);
        });
    }

    private async Task DoWork(CancellationToken cancellationToken) {
        while (!cancellationToken.IsCancellationRequested) {
            if (_previousNetworkAccess != NetworkAccess) {
                NetworkAccessChanged?.Execute(NetworkAccess);
                _previousNetworkAccess = NetworkAccess;
            }

            // A change can take up to five seconds to be noticed. After Dispose, the cancelled
            // delay throws inside the discarded task, which ends the loop.
            await Task.Delay(RetryDelayInMilliseconds, cancellationToken);
        }
    }

    public void Dispose() {
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource?.Dispose();
    }
}
