using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using ObbeZo.Api.StandIn;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Backend;

/// <summary>The stand-in backend's rules, over HTTP as the app's clients call it; each test gets fresh seeded state.</summary>
public class StandInBackendTests
{
    private const string BankXtat = "a0000000-0000-0000-0000-000000000001";
    private const string BankXbot = "b0000000-0000-0000-0000-000000000001";
    private const string OvPasXbot = "b0000000-0000-0000-0000-000000000002";

    private static async Task<HttpClient> SignedInAsync()
    {
        var client = new HttpClient { BaseAddress = new Uri(await StandInBackend.StartAsync()) };
        var answer = await client.PostAsJsonAsync("signin", new { Email = "rider@example.com" });
        var token = (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("accessToken").GetString();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return client;
    }

    private static async Task<JsonElement> JsonAsync(HttpResponseMessage answer) => await answer.Content.ReadFromJsonAsync<JsonElement>();

    [Fact]
    public async Task TripHistoryPagesByOffsetUntilTheEnd()
    {
        using var client = await SignedInAsync();
        var ids = new List<long>();
        int? offset = null;
        JsonElement page;
        do
        {
            page = await client.GetFromJsonAsync<JsonElement>($"api/tokens/{BankXtat}/trips?offset={offset}");
            ids.AddRange(page.GetProperty("items").EnumerateArray().Select(i => i.GetProperty("trip").GetProperty("id").GetInt64()));
            offset = page.GetProperty("offset").GetInt32();
        }
        while (!page.GetProperty("endOfListReached").GetBoolean());

        Assert.Equal(13, ids.Distinct().Count());
        Assert.Equal(1001, ids[0]);
    }

    [Theory]
    [InlineData("pay", 2250)]
    [InlineData("cancel", 1250)]
    public async Task TopUpRaisesTheBalanceOnlyWhenPaid(string action, int balance)
    {
        using var client = await SignedInAsync();
        var answer = await client.PostAsJsonAsync($"api/tokens/{OvPasXbot}/transactions/recharge-balance", new { PaymentMethod = "Ideal", Amount = 1000 });
        var providerPage = (await JsonAsync(answer)).GetString();

        using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var back = await browser.GetAsync($"{providerPage}/{action}");

        Assert.StartsWith("obbezo://payment?orderId=", back.Headers.Location.OriginalString);
        var tokens = await client.GetFromJsonAsync<JsonElement>("api/transit-accounts");
        Assert.Equal(balance, tokens.EnumerateArray().Single(t => t.GetProperty("xbot").GetString() == OvPasXbot).GetProperty("balance").GetInt32());
    }

    [Fact]
    public async Task CorrectionFillsTheStopAndReprices()
    {
        using var client = await SignedInAsync();

        var answer = await client.PutAsync($"api/tokens/{BankXbot}/trips/1001/correction?stopPrivateCode=RET-04", null);

        Assert.Equal(2, (await JsonAsync(answer)).GetProperty("numberOfRemainingAttempts").GetInt32());
        var trip = await client.GetFromJsonAsync<JsonElement>($"api/tokens/{BankXbot}/trips/1001");
        Assert.Equal("Zuidplein", trip.GetProperty("trip").GetProperty("checkOutLocation").GetString());
        Assert.Equal(108 + 19 * 7, trip.GetProperty("trip").GetProperty("fare").GetInt32());
        Assert.Equal("CKOMISSING", trip.GetProperty("correctedFrom").GetProperty("status").GetString());
    }

    [Fact]
    public async Task CorrectionRefusesStopsOffTheLineUntilTheLimit()
    {
        using var client = await SignedInAsync();
        var details = new List<string>();
        foreach (var stop in new[] { "NS-02", "HTM-03", "NS-03", "RET-04" })
        {
            var answer = await client.PutAsync($"api/tokens/{BankXbot}/trips/1001/correction?stopPrivateCode={stop}", null);
            Assert.Equal(HttpStatusCode.BadRequest, answer.StatusCode);
            details.Add((await JsonAsync(answer)).GetProperty("detail").GetString());
        }

        Assert.Equal(["InCorrectStopPrivateCode", "InCorrectStopPrivateCode", "InCorrectStopPrivateCode", "TripCorrectionLimitExceeded"], details);
    }

    [Fact]
    public async Task ExportLeavesOutExcludedCardsTransportsAndZeroFares()
    {
        using var client = await SignedInAsync();
        var request = new
        {
            From = DateTimeOffset.Now.AddDays(-7), To = DateTimeOffset.Now, HasZeroAmountTripsExcluded = true,
            ExcludedXtats = new[] { "a0000000-0000-0000-0000-000000000002" }, ExcludedTransportOptions = new[] { "RAIL" }
        };

        var trips = await JsonAsync(await client.PostAsJsonAsync("api/trip-export", request));
        var pdf = await client.PostAsJsonAsync("api/trip-export/pdf/download", request);

        Assert.Equal([1001, 1003, 1002], trips.EnumerateArray().Select(t => t.GetProperty("trip").GetProperty("id").GetInt64()));
        Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
        Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(await pdf.Content.ReadAsByteArrayAsync())[..4]);
    }
}
