/*
 * Builds the display data for one trip's detail screen, either from a personalized trip-details
 * response or as a placeholder shown while loading. The full constructor copies the token's medium
 * and personalization, turns each age discount into a tariff profile with a localized label, and
 * defaults product discounts to an empty list. It hands the date label and the trip summary to the
 * time service and TripSummaryViewModel. Each visibility flag depends only on whether its
 * collection has entries or day capping is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class TripDetailViewModel
{
    private readonly ITimeService _timeService;

    public string TripDateTimeLabel { get; }

    public TripSummaryViewModel TripSummaryViewModel { get; }

    public MediumType MediumType { get; }

    public PersonalizedType PersonalizedType { get; }

    public string TokenName { get; }

    public ICollection<TariffProfileDefinition> AgeDiscounts { get; }

    public bool AgeDiscountsVisible => AgeDiscounts != null && AgeDiscounts.Count > 0;

    public ICollection<ProductDiscount> ProductDiscounts { get; }

    public bool ProductDiscountsVisible => ProductDiscounts != null && ProductDiscounts.Count > 0;

    public DayCapping DayCapping { get; }

    public bool DayCappingVisible => DayCapping != null;

    public TripDetailViewModel(ITimeService timeService, CroTripDetailsPersonalized tripDetailsPersonalized)
    {
        _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));
        MediumType = tripDetailsPersonalized.Token.MediumType;
        // A null Medium becomes the enum's default value.
        PersonalizedType = tripDetailsPersonalized.Token.Personalization.Medium.GetValueOrDefault();
        TokenName = TokenHelper.DetermineTokenName(tripDetailsPersonalized?.Token?.Personalization);

        AgeDiscounts = new List<TariffProfileDefinition>();
        // Only each discount's ProfileId is kept. Every entry gets the same label text, tagged
        // with the current UI culture's name.
        foreach (var productDiscount in tripDetailsPersonalized.AgeDiscounts)
        {
            AgeDiscounts.Add(new TariffProfileDefinition()
            {
                Name = new List<LocalizedString>() { new LocalizedString() { Language = CultureInfo.CurrentUICulture.Name, Text = AppResources.Discount34Percent } },
                ProfileId = productDiscount.ProfileId,
            });
        }

        // An empty list keeps the collection non-null for binding.
        ProductDiscounts = tripDetailsPersonalized.ProductDiscounts ?? new List<ProductDiscount>();

        DayCapping = tripDetailsPersonalized.DayCapping;
        TripDateTimeLabel = GetDateTimeLabel(tripDetailsPersonalized);
        TripSummaryViewModel = MapTrip(tripDetailsPersonalized);
    }

    /// <summary>
    /// Skeleton constructor: discounts and day capping stay null, so all three visibility flags are
    /// false.
    /// </summary>
    public TripDetailViewModel(ITimeService timeService)
    {
        _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));
        TokenName = AppResources.PaymentCard;
        TripDateTimeLabel = AppResources.Today;
        TripSummaryViewModel = new TripSummaryViewModel(_timeService).InitializeForSkeletonLoadingDetails();
    }

    private string GetDateTimeLabel(CroTripDetails trip)
    {
        // The check-in time is preferred. If its label comes back empty, the check-out time is
        // used, as for a trip with only a check-out.
        var checkInTime = _timeService.GetDateTimeLabel(trip.Trip.CheckInTimestamp, AppResources.DateFormat, true);
        if (string.IsNullOrEmpty(checkInTime))
            checkInTime = _timeService.GetDateTimeLabel(trip.Trip.CheckOutTimestamp, AppResources.DateFormat, true);
        return checkInTime.FirstCharToUpper();
    }

    private TripSummaryViewModel MapTrip(CroTripDetails trip)
    { 
        return new TripSummaryViewModel(_timeService).InitializeForDetails(trip);

    }
}
