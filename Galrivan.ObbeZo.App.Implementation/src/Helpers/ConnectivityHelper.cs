/*
 * Stops network-dependent work by throwing NoInternetException unless MAUI reports full internet
 * access.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Networking;
using Galrivan.ObbeZo.App.Implementation.Exceptions;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

[ExcludeFromCodeCoverage(Justification = "Airplane button switch cannot be tested")]
public static class ConnectivityHelper
{
    public static void CheckInternet()
    {
        // Local, ConstrainedInternet and Unknown access are rejected as well, not only None.
        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
        {
            throw new NoInternetException();
        }
    }
}
