/*
 * Runs the real notice service over a stub HTTP handler and a fixed clock, and checks which
 * notices the notices logic reports as active. Each notice is an anonymous object serialized to
 * the JSON shape of the notice file. Its default show window holds the fixed clock, so each row
 * changes one thing to test whether the notice is filtered out or kept.
 */
using System.Net;
using System.Text.Json;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Microsoft.Extensions.Options;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class NoticesTests
{
    // 09:00 in Amsterdam (winter time).
    private static readonly DateTimeOffset s_now = new(2025, 1, 15, 8, 0, 0, TimeSpan.Zero);

    private static object Notice(string text, string channel, string from = "2025-01-01T00:00:00Z",
        string until = "2025-02-01T00:00:00Z", string? cron = null, string? duration = null) => new
    {
        Contents = new[] { new { Content = text, LanguageCode = "en" } },
        ShowFrom = from,
        ShowUntil = until,
        RecurringCronSchedule = cron,
        RecurringDuration = duration,
        Channel = new[] { channel }
    };

    [Fact]
    public async Task ShowsAppNoticesInTheirWindowAndScheduledHours()
    {
        // Only the app channel counts, and a window that ended before the clock or starts after it
        // excludes a notice. The morning schedule is expected to cover the clock while the evening
        // one does not. A schedule with no duration does not restrict its notice.
        var json = JsonSerializer.Serialize(new[] {
            Notice("shown", "ObbeZoApp"),
            Notice("web only", "ObbeZoWeb"),
            Notice("unknown channel", "Billboard"),
            Notice("ended", "ObbeZoApp", until: "2025-01-14T00:00:00Z"),
            Notice("not yet", "ObbeZoApp", from: "2025-01-16T00:00:00Z"),
            Notice("morning", "ObbeZoApp", cron: "0 8 * * *", duration: "02:00:00"),
            Notice("evening", "ObbeZoApp", cron: "0 20 * * *", duration: "02:00:00"),
            Notice("schedule without duration", "ObbeZoApp", cron: "0 20 * * *") });

        var notices = await NoticesFrom(HttpStatusCode.OK, json).RetrieveActiveNoticesAsync();

        // The kept notices stay in the order they have in the file.
        Assert.Equal(["shown", "morning", "schedule without duration"], notices.Select(n => n.Contents.Single().Content));
    }

    [Fact]
    public async Task AFailingNoticeFileShowsNone()
    {
        // A failed fetch gives an empty list instead of an exception.
        Assert.Empty(await NoticesFrom(HttpStatusCode.NotFound, "").RetrieveActiveNoticesAsync());
    }

    private static Notices NoticesFrom(HttpStatusCode status, string body)
    {
        // The handler answers every request the same way, so the URL and file path only need to be
        // well formed.
        var options = Options.Create(new NoticeOptions { DisruptionUrl = new Uri("http://notices.test/"), DisruptionFilePath = "notices.json" });
        var service = new NoticesService(options, new HttpClient(new Answer(status, body)));
        return new Notices(service, new FixedTime());
    }

    private sealed class Answer(HttpStatusCode status, string body) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body) });
    }

    private sealed class FixedTime : ITimeService
    {
        /// <summary>
        /// Only Now is used; the other members throw, so any other call fails the test.
        /// </summary>
        public DateTimeOffset Now => s_now;
        public DateTimeOffset? ToLocalTime(DateTimeOffset? dateTimeOffset) => throw new NotSupportedException();
        public bool IsToday(DateTimeOffset? dateTimeOffset) => throw new NotSupportedException();
        public bool IsYesterday(DateTimeOffset? dateTimeOffset) => throw new NotSupportedException();
        public string GetDateTimeLabel(DateTimeOffset? dateTimeOffset, string format, bool showCurrentDateText = true) => throw new NotSupportedException();
        public string GetTimeLabel(DateTimeOffset? dateTimeOffset) => throw new NotSupportedException();
        public string GetTimeLabelForAccessibility(DateTimeOffset? dateTimeOffset) => throw new NotSupportedException();
    }
}
