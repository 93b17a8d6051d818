/*
 * Looks up address details from a house number and postal code.
 */
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public interface ILookupAddress
    {
        Task<AddressDetails> LookupAddressAsync(int houseNumber, string postalCode);
    }
}
