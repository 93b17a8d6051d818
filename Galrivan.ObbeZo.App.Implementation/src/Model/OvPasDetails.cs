/*
 * Collects the form fields for ordering a physical card. ToOvPasRequest maps them into a
 * PhysicalOvPasRequest for a given order id, splitting them into a delivery address and a traveler
 * name.
 */
using System;
using System.Linq;

using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class OvPasDetails
{
    public string? Initials { get; set; }

    public string? MiddleName { get; set; }

    public string? LastName { get; set; }

    public string? PostalCode { get; set; }

    public int HouseNumber { get; set; }

    public string? HouseNumberAddition { get; set; }

    public string? NameLine1 { get; set; }

    public string? NameLine2 { get; set; }

    public string? Street { get; set; }

    public string? City { get; set; }

    public PhysicalOvPasRequest ToOvPasRequest(Guid orderId)
    {
        // Splits the initials on dots, drops empty pieces and trims each one, so "A. B." yields
        // ["A", "B"]. A null Initials throws here; City, PostalCode, Street, LastName and
        // NameLine1 are expected to be set.
        var initials = Initials!
            .Split('.', StringSplitOptions.RemoveEmptyEntries)
            .Select(i => i.Trim())
            .ToList();

        return new PhysicalOvPasRequest
        {
            OrderId = orderId,

            DeliveryAddress = new TravelerAddress
            {
                City = City!,
                HouseNumber = HouseNumber,
                HouseNumberSuffix = HouseNumberAddition,
                PostalCode = PostalCode!,
                Street = Street!,
            },

            Name = new TravelerName
            {
                Initials = initials,
                Prefix = MiddleName,
                Lastname = LastName!,
            },

            NameOnCard = NameLine1!,
            NameOnSecondLine = NameLine2
        };
    }
}
