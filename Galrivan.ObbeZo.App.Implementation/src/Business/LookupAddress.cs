/*
 * Passes an address lookup by house number and postal code to the injected client and returns the
 * client's task as is, without awaiting it or changing the result.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using ILookupAddressClient = Galrivan.ObbeZo.App.Implementation.Api.ILookupAddressClient;

namespace Galrivan.ObbeZo.App.Implementation.Business;

public class LookupAddress : ILookupAddress
{
    private readonly ILookupAddressClient _lookupAddressClient;

    public LookupAddress(ILookupAddressClient lookupAddressClient)
    {
        _lookupAddressClient = lookupAddressClient;
    }

    public Task<AddressDetails> LookupAddressAsync(int houseNumber, string postalCode)
    {
        return _lookupAddressClient.GetAddressDetailsAsync(houseNumber, postalCode);
    }
}
