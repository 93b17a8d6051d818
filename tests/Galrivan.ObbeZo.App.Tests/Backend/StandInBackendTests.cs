using System.Net.Http.Json;
using System.Text.Json;
using Galrivan.ObbeZo.App.Client.Authentication;
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using ObbeZo.Api.StandIn;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Backend;

/// <summary>
/// The app's API clients against the stand-in back office on a free loopback port; each test gets fresh seeded state
/// and the seeded rider's account.
/// </summary>
public class StandInBackendTests
{
    private static readonly Guid BankXtat = Guid.Parse("a0000000-0000-0000-0000-000000000001");
    private static readonly Guid BankXbot = Guid.Parse("b0000000-0000-0000-0000-000000000001");
    private static readonly Guid OvPasXtat = Guid.Parse("a0000000-0000-0000-0000-000000000002");
    private static readonly Guid OvPasXbot = Guid.Parse("b0000000-0000-0000-0000-000000000002");

    private static async Task<ObbeZoApiConfiguration> SignedInAsync()
    {
        // The base URL is used with plain string concatenation below, so it is expected to end in
        // a slash.
        var baseUrl = await StandInBackend.StartAsync();
        var answer = await new HttpClient().PostAsJsonAsync(baseUrl + "signin", new { Email = "rider@example.com" });
        // The token is read from the accessToken property of the JSON answer. A missing property
        // makes GetProperty throw, which fails the test.
        var token = (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("accessToken").GetString();
        return new ObbeZoApiConfiguration
        {
            AuthenticationService = new SignedIn(token),
            VersionTrackingService = new Installed(),
            ApiOptions = new ApiOptions { BaseUrl = new Uri(baseUrl + "api/"), WebBaseUrl = new Uri(baseUrl) }
        };
    }

    [Fact]
    public async Task TripHistoryPagesByOffsetUntilTheEnd()
    {
        var trips = new TripsClient(await SignedInAsync(), new HttpClient());
        var ids = new List<long>();
        // The first request goes without an offset. Each later request uses the Offset of the page
        // before, and the loop stops on the page that reports EndOfListReached.
        int? offset = null;
        GenericPaginatedListOfCroTrip page;
        do
        {
            page = await trips.GetTripHistoryForTokenAsync(BankXtat, offset);
            ids.AddRange(page.Items.Select(i => i.Trip.Id));
            offset = page.Offset;
        }
        while (!page.EndOfListReached);

        // The walk through all pages must yield 13 different trip ids, with trip 1001 first.
        Assert.Equal(13, ids.Distinct().Count());
        Assert.Equal(1001, ids[0]);
    }

    /// <summary>
    /// Both cases top up 1000 on the same seeded token. Paying gives 1250 + 1000 = 2250, while
    /// cancelling leaves the balance at 1250.
    /// </summary>
    [Theory]
    [InlineData("pay", TransactionStatus.Success, 2250)]
    [InlineData("cancel", TransactionStatus.Canceled, 1250)]
    public async Task TopUpRaisesTheBalanceOnlyWhenPaid(string action, TransactionStatus status, int balance)
    {
        var configuration = await SignedInAsync();
        var transactions = new TransactionsClient(configuration, new HttpClient());
        var providerPage = await transactions.StartRechargeBalanceTransactionAsync(OvPasXbot,
            new RechargeBalanceTransaction { PaymentMethod = TransactionPaymentMethod.Ideal, Amount = 1000 });

        var back = await new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }).GetAsync($"{providerPage}/{action}");

        Assert.StartsWith("obbezo://payment?orderId=", back.Headers.Location.OriginalString);
        // The last segment of the provider page URL is the transaction id, which is used to look
        // up the transaction's status.
        var details = await transactions.GetTransactionAsync(Guid.Parse(providerPage.Segments[^1]), TransactionReason.TopUp);
        Assert.Equal(status, details.Status);
        var tokens = await new TransitAccountsClient(configuration, new HttpClient()).RetrieveTransitAccountsAsync();
        Assert.Equal(balance, tokens.Single(t => t.Xbot == OvPasXbot).Balance);
    }

    [Fact]
    public async Task CorrectionFillsTheStopAndReprices()
    {
        var configuration = await SignedInAsync();

        // Correcting trip 1001 with check-out stop RET-04 must be accepted with one attempt left.
        // The corrected trip gets that stop and a fare of 108 + 19 * 7 = 241, and CorrectedFrom
        // keeps the earlier CKOMISSING state.
        var result = await new TripCorrectionClient(configuration, new HttpClient()).PutTripCorrectionAsync(BankXbot, 1001, "RET-04");

        Assert.Equal(1, result.NumberOfRemainingAttempts);
        var trip = await new TripsClient(configuration, new HttpClient()).GetTripDetailsAsync(BankXbot, "1001");
        Assert.Equal("Zuidplein", trip.Trip.CheckOutLocation);
        Assert.Equal(108 + 19 * 7, trip.Trip.Fare);
        Assert.Equal(TripStatus.CKOMISSING, trip.CorrectedFrom.Status);
    }

    [Fact]
    public async Task CorrectionRefusesStopsOffTheLineUntilTheLimit()
    {
        var correction = new TripCorrectionClient(await SignedInAsync(), new HttpClient());
        var details = new List<string>();
        // The first two stops are refused as not on the trip's line. Those two refusals use up the
        // attempts, so the third and fourth are refused for the limit. This includes RET-04, which
        // the test above shows is accepted on a fresh backend.
        foreach (var stop in new[] { "NS-02", "HTM-03", "NS-03", "RET-04" })
        {
            // Every call must throw, and only the Detail of each refusal is collected, in order.
            var refusal = await Assert.ThrowsAsync<ApiException<ValidationProblemDetails>>(() => correction.PutTripCorrectionAsync(BankXbot, 1001, stop));
            details.Add(refusal.Result.Detail);
        }

        Assert.Equal(["InCorrectStopPrivateCode", "InCorrectStopPrivateCode", "TripCorrectionLimitExceeded", "TripCorrectionLimitExceeded"], details);
    }

    [Fact]
    public async Task ExportLeavesOutExcludedCardsTransportsAndZeroFares()
    {
        var export = new TripExportClient(await SignedInAsync(), new HttpClient());
        // The export window is the last seven days before now, so the seeded trips are expected to
        // fall inside it whenever the test runs.
        var (from, to) = (DateTimeOffset.Now.AddDays(-7), DateTimeOffset.Now);

        var trips = await export.RetrieveTripsForExport2Async(new TripExportRequest2
        {
            From = from, To = to, HasZeroAmountTripsExcluded = true, ExcludedXtats = [OvPasXtat], ExcludedTransportOptions = [TransportTypeEnum.RAIL]
        });
        var pdf = await export.GenerateAndDownloadTripExportPdfAsync(new TripExportPdfRequest2
        {
            From = from, To = to, HasZeroAmountTripsExcluded = true, ExcludedXtats = [OvPasXtat], ExcludedTripIds = [1001], Notes = "Project X"
        });

        // With the OvPas card, rail and zero-fare trips left out, exactly trips 1001, 1003 and
        // 1002 remain, in that order.
        Assert.Equal([1001, 1003, 1002], trips.Select(t => t.Trip.Id));
        var bytes = new byte[4];
        // Only the first four bytes are checked, against the PDF signature. ReadExactly throws if
        // the stream holds fewer.
        pdf.Stream.ReadExactly(bytes);
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(bytes));
    }

    [Fact]
    public async Task TheIbanCheckIsStoredAsAnAccountVerification()
    {
        var configuration = await SignedInAsync();
        var providerPage = await new TransactionsClient(configuration, new HttpClient())
            .StartIbanValidationTransactionAsync(new ValidateIbanTransaction { Iban = "NL91ABNA0417164300", Csn = 123 });

        // Paying on the provider page completes the IBAN check. The reply is not inspected here;
        // the effect is read back below.
        await new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }).GetAsync($"{providerPage}/pay");

        // The checked IBAN must appear as a card whose number is "IBAN" plus the IBAN's last four
        // digits, here 4300.
        var card = (await new TransitAccountsClient(configuration, new HttpClient()).RetrieveTransitAccountsAsync()).Single(t => t.CardNumber == "IBAN 4300");
        var payment = (await new PaymentsClient(configuration, new HttpClient()).GetPaymentsAsync(card.Xtat, null)).Items.Single();
        // That card must hold a single payment, an AccountVerification of amount 1.
        Assert.Equal((PaymentType.AccountVerification, 1), (payment.PaymentType, payment.Amount));
    }

    /// <summary>
    /// Hands the clients the token taken from the signin endpoint on every sign-in. The events are
    /// never raised.
    /// </summary>
    private sealed class SignedIn(string token) : IAuthenticationService
    {
        public event EventHandler UserSignedInInteractively { add { } remove { } }
        public event EventHandler UserSignedInSilently { add { } remove { } }
        public event EventHandler<UserSignedOutEventArgs> UserSignedOut { add { } remove { } }

        public bool IsSignedIn => true;

        public Task<SignInResult> SignUpAsync() => SignInAsync();

        public Task<SignInResult> SignInAsync() => Task.FromResult(new SignInResult(token));

        public Task SignOutAsync(bool stayOnPage = false) => Task.CompletedTask;
    }

    private sealed class Installed : IVersionTrackingService
    {
        public string CurrentVersion => "1.0.0";

        public string CurrentVersionWithoutAppendix => "1.0.0";
    }
}
