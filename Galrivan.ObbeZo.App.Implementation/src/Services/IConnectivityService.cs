/*
 * Reports MAUI network access and internet availability; NetworkAccessChanged is a settable
 * command for reacting to changes.
 */
using System.Windows.Input;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IConnectivityService
{
    Microsoft.Maui.Networking.NetworkAccess NetworkAccess { get; }
    bool HasInternetAccess { get; }

    ICommand NetworkAccessChanged { get; set; }
}
