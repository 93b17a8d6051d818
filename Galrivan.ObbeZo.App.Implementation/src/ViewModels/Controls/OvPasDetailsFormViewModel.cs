using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// The name and delivery address form for a physical OV-pas. Street and city are looked up from
/// the postal code and house number.
/// </summary>
public class OvPasDetailsFormViewModel : BaseViewModel
{
    private readonly ILookupAddress _lookupAddress;
    private OvPasDetails _ovPasDetails = new();

    public OvPasDetailsFormViewModel(ILookupAddress lookupAddress)
    {
        _lookupAddress = lookupAddress;
    }

    public OvPasDetails OvPasDetails
    {
        get => _ovPasDetails;
        private set => SetProperty(ref _ovPasDetails, value);
    }

    /// <summary>
    /// The name, postal code and house number are filled in and the address was found.
    /// </summary>
    public bool IsValid => !string.IsNullOrWhiteSpace(OvPasDetails.Initials) && !string.IsNullOrWhiteSpace(OvPasDetails.LastName)
        && OvPasDetails.HouseNumber > 0 && !string.IsNullOrWhiteSpace(OvPasDetails.Street) && !string.IsNullOrWhiteSpace(OvPasDetails.City);

    /// <summary>
    /// Starts from the given details (editing) or from an empty form.
    /// </summary>
    public void Initialize(OvPasDetails? ovPasDetails = null)
    {
        OvPasDetails = ovPasDetails ?? new OvPasDetails();
    }

    public async Task LookupAddress()
    {
        OvPasDetails.Street = OvPasDetails.City = null;
        OnPropertyChanged(nameof(OvPasDetails));
        try
        {
            var address = await _lookupAddress.LookupAddressAsync(OvPasDetails.HouseNumber, OvPasDetails.PostalCode!);
            OvPasDetails.Street = address.Street;
            OvPasDetails.City = address.City;
            OnPropertyChanged(nameof(OvPasDetails));
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
        }
    }
}
