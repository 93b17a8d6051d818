/*
 * Checks that the OV-pas details form counts as valid only after an address lookup succeeds for
 * its postal code and house number, and only while a non-blank name is set. The lookup fake knows
 * a single postal code.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class OvPasDetailsFormTests
{
    private sealed class Addresses : ILookupAddress
    {
        /// <summary>
        /// Any other postal code throws, standing for an address that is not found.
        /// </summary>
        public Task<AddressDetails> LookupAddressAsync(int houseNumber, string postalCode) => postalCode == "3011AD"
            ? Task.FromResult(new AddressDetails { Street = "Coolsingel", City = "Rotterdam" })
            : throw new InvalidOperationException("not found");
    }

    [Fact]
    public async Task TheFormHoldsOnlyWithANameAndAnAddressThatWasFound()
    {
        var form = new OvPasDetailsFormViewModel(new Addresses());
        form.Initialize(new OvPasDetails { Initials = "J.", LastName = "Jansen", PostalCode = "3011AD", HouseNumber = 12 });
        Assert.False(form.IsValid);

        await form.LookupAddress();
        Assert.True(form.IsValid);

        form.OvPasDetails.PostalCode = "9999ZZ";
        await form.LookupAddress();
        Assert.False(form.IsValid);

        form.OvPasDetails.PostalCode = "3011AD";
        // A last name of only whitespace makes the form invalid even when the lookup succeeds.
        form.OvPasDetails.LastName = " ";
        await form.LookupAddress();
        Assert.False(form.IsValid);
    }
}
