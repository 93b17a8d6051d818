/*
 * Forwards a request to end a token order to the injected client and awaits it; the constructor
 * rejects a null client with ArgumentNullException.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business;

public class OvPas : IOvPas
{
    private readonly IOvPasClient _ovPasClient;

    public OvPas(IOvPasClient ovPasClient)
    {
        _ovPasClient = ovPasClient ?? throw new ArgumentNullException(nameof(ovPasClient));
    }

    public async Task EndTokenOrderAsync(EndTokenRequest endTokenRequest)
    {
        await _ovPasClient.EndTokenOrderAsync(endTokenRequest);
    }
}
