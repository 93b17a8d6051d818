/*
 * Exercises the trip export's select-period step with a fixed clock, a recording export service
 * and two fake cards. xUnit makes a new instance of the class for each test. The constructor
 * initializes the view model and replaces its two navigation commands with ones that append
 * "trips" or "no trips" to _shown. LoadTripsForExportAsync goes through
 * RetrieveTripsForExportV2Async, whose arguments Export keeps in Asked and whose answer is a copy
 * of Found. An empty answer leads to the no-trips command and a non-empty one to the trips
 * command.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Microsoft.Maui.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

/// <summary>The select-period step of the trip export: the period it asks for and the filters it sends.</summary>
public class TripExportPeriodTests
{
    /// <summary>
    /// Midnight at a fixed offset; FixedTime puts "now" 15 hours later on the same day.
    /// </summary>
    private static readonly DateTimeOffset Today = new(2026, 12, 13, 0, 0, 0, TimeSpan.FromHours(1));
    /// <summary>
    /// Both cards get random Xtats; Accounts lists them in this order and reports BankCard as
    /// selected.
    /// </summary>
    private static readonly TokenSummaryWithXtat BankCard = new() { Xtat = Guid.NewGuid() };
    private static readonly TokenSummaryWithXtat OvPas = new() { Xtat = Guid.NewGuid() };
    private readonly Export _export = new();
    private readonly List<string> _shown = [];
    private readonly TripExportSelectPeriodPageViewModel _period;

    public TripExportPeriodTests()
    {
        _period = new TripExportSelectPeriodPageViewModel(new FixedTime(), _export, new AnalyticsService(), new Accounts());
        _period.Initialize();
        // The recording commands stand in for navigation so a load's outcome can be read from
        // _shown.
        _period.NavigateToSelectTripsPageCommand = new Command(() => _shown.Add("trips"));
        _period.NavigateToNoTripsPageCommand = new Command(() => _shown.Add("no trips"));
    }

    [Fact]
    public async Task AMonthRunsToItsLastDayAWeekSevenDaysAndExactDatesAtMost31DaysUpToToday()
    {
        _period.IsMonthYearPeriodSelected = true;
        _period.MonthYearDate = new DateTime(2024, 2, 14);
        // A month runs from the picked day to the last day of that month: from the 14th of a
        // 29-day February to the 29th.
        Assert.Equal((new DateTime(2024, 2, 14), new DateTime(2024, 2, 29)), (_period.SelectedFromDate, _period.SelectedToDate));

        _period.IsWeekPeriodSelected = true;
        // A week covers seven days inclusive, the 3rd to the 9th, and choosing it unticks the
        // month choice.
        _period.WeekDate = new DateTime(2026, 6, 3);
        Assert.Equal((new DateTime(2026, 6, 3), new DateTime(2026, 6, 9)), (_period.SelectedFromDate, _period.SelectedToDate));
        Assert.False(_period.IsMonthYearPeriodSelected);

        // The end date picker is bounded to the start date up to 30 days later, never past today.
        _period.IsExactPeriodSelected = true;
        _period.ExactFromDate = new DateTime(2026, 10, 20);
        // The end picker runs from the start date to 30 days later: from the 20th of a 31-day
        // month to the 19th of the next.
        Assert.Equal((new DateTime(2026, 10, 20), new DateTime(2026, 11, 19)), (_period.ExactMinimumDateTo, _period.ExactMaximumDateTo));
        _period.ExactFromDate = new DateTime(2026, 12, 1);
        // Near today the same bound would pass today, so the maximum is capped at today's date.
        Assert.Equal((new DateTime(2026, 12, 1), Today.Date), (_period.ExactMinimumDateTo, _period.ExactMaximumDateTo));
        Assert.False(_period.IsWeekPeriodSelected);

        // A week reaching past today is cut short at today before it is asked for.
        _period.WeekDate = Today.Date.AddDays(-2);
        await _period.LoadTripsForExportAsync();
        Assert.Equal(Today.Date, _export.Asked.To.Date);
    }

    [Fact]
    public async Task TheCardsAndTransportLeftUntickedAreLeftOutAndTheLastOneStaysTicked()
    {
        _period.IsExactPeriodSelected = true;
        _period.ExactFromDate = new DateTime(2026, 12, 1);
        // Tapping OvPas unticks it; tapping BankCard next would leave no card ticked, so that tap
        // is refused and BankCard stays in.
        _period.TokenCheckAreaTappedCommand.Execute(OvPas);
        _period.TokenCheckAreaTappedCommand.Execute(BankCard);
        // One tap covers both train kinds; they are sent as RAIL and TrainFaresZoneCoupled.
        _period.TransportCheckAreaTappedCommand.Execute(new List<TransportType> { TransportType.Train, TransportType.TrainFaresZoneCoupled });

        await _period.LoadTripsForExportAsync();

        // The cards and transport lists sent are exclusions: only the unticked items appear in
        // them.
        Assert.Equal([OvPas.Xtat], _export.Asked.Cards);
        Assert.Equal([TransportTypeEnum.RAIL, TransportTypeEnum.TrainFaresZoneCoupled], _export.Asked.Transport);
        // Zero-amount trips are left out when nothing has toggled that choice.
        Assert.True(_export.Asked.ZeroExcluded);
        // Found is still empty, so the load leads to the no-trips page.
        Assert.Equal(["no trips"], _shown);

        // The "Include trips of € 0.00" row asks for them too.
        _period.ToggleHasZeroAmountTripsExcludedCommand.Execute(null);
        // With one trip now found, the next load goes to the trips page, and the toggle sends
        // zero-amount trips as included.
        _export.Found.Add(new CroTrip());
        await _period.LoadTripsForExportAsync();
        Assert.Equal(["no trips", "trips"], _shown);
        Assert.False(_export.Asked.ZeroExcluded);
    }

    private sealed class FixedTime : TimeService
    {
        public override DateTimeOffset Now => Today.AddHours(15);
    }

    /// <summary>
    /// Only PaymentCards and SelectedPaymentCard are read. The events ignore subscribers, and the
    /// other members throw if reached.
    /// </summary>
    private sealed class Accounts : ITransitAccounts
    {
        public event EventHandler RetrievingPaymentCards { add { } remove { } }
        public event EventHandler RetrievingPaymentCardsFailed { add { } remove { } }
        public event EventHandler SelectedPaymentCardChanged { add { } remove { } }
        public event EventHandler RetrievedPaymentCards { add { } remove { } }
        public TokenSummaryWithXtat SelectedPaymentCard => BankCard;
        public List<TokenSummaryWithXtat> PaymentCards => [BankCard, OvPas];
        public Task<TokenSummaryWithXtat> RetrievePaymentCardsAsync() => throw new NotSupportedException();
        public Task<TokenSummaryWithXtat> RetrievePaymentCardWithoutEventsAsync() => throw new NotSupportedException();
        public void SelectPaymentCard(TokenSummaryWithXtat paymentCard) => throw new NotSupportedException();
        public void SelectPaymentCardByXbot(Guid xbot) => throw new NotSupportedException();
        public Task<GoogleOvPasResponse> RequestGoogleOvPasAsync(GoogleOvPasRequest request) => throw new NotSupportedException();
        public Task<AppleOvPasResponse> RequestAppleOvPasAsync(AppleOvPasRequest request) => throw new NotSupportedException();
    }

    private sealed class Export : ITripExport
    {
        /// <summary>
        /// The arguments of the most recent V2 retrieval; it starts unset until a load runs.
        /// </summary>
        public (DateTimeOffset From, DateTimeOffset To, bool ZeroExcluded, IList<Guid> Cards, IList<TransportTypeEnum> Transport) Asked { get; private set; }
        public List<CroTrip> Found { get; } = [];

        public Task<ICollection<CroTrip>> RetrieveTripsForExportV2Async(DateTimeOffset from, DateTimeOffset to, bool hasZeroAmountTripsExcluded,
            IList<Guid> excludedXtats, IList<TransportTypeEnum> excludedTransportOptions)
        {
            Asked = (from, to, hasZeroAmountTripsExcluded, excludedXtats, excludedTransportOptions);
            // Each answer is a fresh list, so adding to Found afterwards does not change an answer
            // already given.
            return Task.FromResult<ICollection<CroTrip>>(Found.ToList());
        }

        /// <summary>
        /// Only the V2 retrieval serves these tests; the older and PDF calls throw if reached.
        /// </summary>
        public Task<ICollection<CroTrip>> RetrieveTripsForExportAsync(Guid xtat, DateTime from, DateTime to, bool hasZeroAmountTripsExcluded) => throw new NotSupportedException();
        public Task GenerateTripExportPdfForTokenAsync(Guid xtat, DateTime from, DateTime to, IList<long> excludedTripIds, bool hasZeroAmountTripsExcluded, bool showCardDetailsOnTripExport) => throw new NotSupportedException();
        public Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(Guid xtat, DateTime from, DateTime to, IList<long> excludedTripIds, bool hasZeroAmountTripsExcluded, bool showCardDetailsOnTripExport) => throw new NotSupportedException();
        public Task GenerateTripExportPdfForTokenV2Async(DateTimeOffset from, DateTimeOffset to, bool hasZeroAmountTripsExcluded, IList<Guid> excludedXtats, IList<TransportTypeEnum> excludedTransportOptions, IList<long> excludedTripIds, string notes) => throw new NotSupportedException();
        public Task<FileResponse> GenerateAndDownloadTripExportPdfV2Async(DateTimeOffset from, DateTimeOffset to, bool hasZeroAmountTripsExcluded, IList<Guid> excludedXtats, IList<TransportTypeEnum> excludedTransportOptions, IList<long> excludedTripIds, string notes) => throw new NotSupportedException();
    }
}
