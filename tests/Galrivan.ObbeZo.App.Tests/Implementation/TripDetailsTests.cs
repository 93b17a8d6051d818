/*
 * Loads TripDetailsPageViewModel through a fake ITrips and checks what the trip summary offers for
 * each correctable status. For each row, Details returns one trip missing its check-out, with a
 * single correctable stop, the given CorrectableStatus and an optional CorrectedFromType. The test
 * then reads the summary's correct flag, info and error messages, late-tap and expired flags, and
 * stop options. Online reports internet access throughout.
 */
using System.Globalization;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Microsoft.Maui.Networking;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

/// <summary>The trip details page after the back office's correction options: correct, a message, or neither.</summary>
public class TripDetailsTests
{
    /// <summary>
    /// Start of the correction window; the fake trip checks in six hours before it.
    /// </summary>
    private static readonly DateTimeOffset WindowStart = new(2026, 3, 3, 10, 0, 0, TimeSpan.FromHours(1));

    /// <summary>
    /// Each row holds the status, where the correction came from, whether correcting is offered,
    /// and the expected info and error messages. For late taps, the info message is the day after
    /// the window start in local time, formatted as day and month name in the current UI culture.
    /// The last row shows that AlreadyCorrected adds its own info message on top of the
    /// not-correctable error.
    /// </summary>
    public static TheoryData<CorrectableStatus, CorrectedFromType?, bool, string, string> Statuses => new()
    {
        { CorrectableStatus.Correctable, null, true, null, null },
        { CorrectableStatus.NotCorrectable, null, false, null, AppResources.TripItemView_ErrorMessage_NotCorrectable },
        { CorrectableStatus.WaitingForLateTaps, null, false, WindowStart.ToLocalTime().AddDays(1).ToString("d MMMM", CultureInfo.CurrentUICulture), null },
        { CorrectableStatus.NoStops, null, false, AppResources.TripItemView_InfoMessage_NoStops, null },
        { CorrectableStatus.NotSupported, null, false, AppResources.TripItemView_InfoMessage_TripNotSupported, null },
        { CorrectableStatus.Expired, null, false, AppResources.TripItemView_InfoMessage_Expired, null },
        { CorrectableStatus.UnknownTechnicalError, null, false, AppResources.TripItemView_InfoMessage_TechnicalError, null },
        { CorrectableStatus.NotCorrectable, CorrectedFromType.AlreadyCorrected, false, AppResources.TripItemView_InfoMessage_AlreadyCorrected, AppResources.TripItemView_ErrorMessage_NotCorrectable },
    };

    [Theory]
    [MemberData(nameof(Statuses))]
    public void TheCorrectableStatusDecidesBetweenCorrectAndAMessage(CorrectableStatus status, CorrectedFromType? correctedFrom, bool correctable, string info, string error)
    {
        var details = new TripDetailsPageViewModel(new Details(status, correctedFrom), new TimeService(), new FailedAndTryAgainViewModel(new Online()), new AnalyticsService());

        // Details returns an already completed task, so the load started here can finish before
        // Initialize returns; the assertions right below rely on that.
        details.Initialize(Guid.NewGuid(), "1001");

        var trip = details.TripDetailViewModel.TripSummaryViewModel;
        Assert.Equal((correctable, info, error), (trip.HasCorrectableStatus, trip.InfoMessage, trip.ErrorMessage));
        Assert.Equal(status == CorrectableStatus.WaitingForLateTaps, trip.IsWaitingForLateTaps);
        Assert.Equal(status == CorrectableStatus.Expired, trip.IsCorrectionTermExpiredAndDetailsView);
        // Correctable rows offer exactly the one stop given by the fake; for the others the
        // options are null or differ, so the comparison is false.
        Assert.Equal(correctable, trip.CorrectionStopOptions?.Count() == 1);
    }

    /// <summary>
    /// Builds the returned trip from the row's status and echoes the requested xbot into both trip
    /// and token.
    /// </summary>
    private sealed class Details(CorrectableStatus status, CorrectedFromType? correctedFrom) : ITrips
    {
        /// <summary>
        /// Trip history is not used by the details page in these tests, so it throws if reached.
        /// </summary>
        public Task<GenericPaginatedListOfCroTrip> RetrieveTripHistoryAsync(Guid xtat, int offset) => throw new NotSupportedException();

        public Task<CroTripDetailsPersonalized> RetrieveTripDetailsAsync(Guid xbot, string tripId) => Task.FromResult(new CroTripDetailsPersonalized
        {
            Trip = new Trip { Id = 1001, Xbot = xbot, Status = TripStatus.CheckOutMissing, CheckInTimestamp = WindowStart.AddHours(-6) },
            CorrectedFromType = correctedFrom,
            CorrectionOptions = new CorrectionOptions
            {
                CorrectableStatus = status, CorrectionWindowStart = WindowStart, Stops = [new Stop { PrivateCode = "RET-04", LocalizedNames = [] }]
            },
            Token = new TokenSummary { Xbot = xbot, Personalization = new TokenPersonalizationWithOrder { Name = "Bankpas" } },
            AgeDiscounts = []
        });
    }

    /// <summary>
    /// Always reports internet, so the page's failed-and-retry part sees no outage.
    /// </summary>
    private sealed class Online : IConnectivityService
    {
        public NetworkAccess NetworkAccess => NetworkAccess.Internet;

        public bool HasInternetAccess => true;

        public ICommand NetworkAccessChanged { get; set; }
    }
}
