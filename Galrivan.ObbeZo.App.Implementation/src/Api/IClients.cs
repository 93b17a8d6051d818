/*
 * Client interfaces for the API areas. Five of them each declare one call. The other four add
 * nothing to their Anonymous counterparts, so they carry exactly the same calls under a separate
 * name.
 */
using Galrivan.ObbeZo.App.Implementation.Api.Anonymous;

namespace Galrivan.ObbeZo.App.Implementation.Api;

public interface IProductsClient
{
    Task<ICollection<Product>> GetProductsAsync(Guid xtat);
}

public interface ILookupAddressClient
{
    Task<AddressDetails> GetAddressDetailsAsync(int houseNumber, string postalCode);
}

public interface ISecurityGatewayClient
{
    Task<Uri> GenerateSecurityGatewayUrlForPanBindingAsync();
}

public interface IOvPasClient
{
    Task EndTokenOrderAsync(EndTokenRequest endTokenRequest);
}

public interface ITripCorrectionClient
{
    Task<CorrectionResult> PutTripCorrectionAsync(Guid xbot, long tripId, string stopPrivateCode);
}

/// <summary>
/// Empty. All of its calls come from IAppConfigAnonymousClient, and the same holds for the three
/// interfaces below.
/// </summary>
public interface IAppConfigClient : IAppConfigAnonymousClient
{
}

public interface IPaymentsClient : IPaymentsAnonymousClient
{
}

public interface IPassengerAccountsClient : IPassengerAccountsAnonymousClient
{
}

public interface INotificationsClient : INotificationsAnonymousClient
{
}
