/*
 * Asynchronously yields a security gateway Uri for PAN binding.
 */
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface ISecurityGateway
{
    Task<Uri> GenerateSecurityGatewayUrlForPanBindingAsync();
}
