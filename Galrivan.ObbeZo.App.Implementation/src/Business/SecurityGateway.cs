/*
 * Asks the client for a security gateway URL for PAN binding and returns it unchanged; the class
 * holds only the injected client and adds no checks.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business;

public class SecurityGateway : ISecurityGateway
{
    private readonly ISecurityGatewayClient _securityGatewayClient;

    public SecurityGateway(ISecurityGatewayClient securityGatewayClient)
    {
        _securityGatewayClient = securityGatewayClient;
    }

    public async Task<Uri> GenerateSecurityGatewayUrlForPanBindingAsync()
    {
        return await _securityGatewayClient.GenerateSecurityGatewayUrlForPanBindingAsync();
    }
}
