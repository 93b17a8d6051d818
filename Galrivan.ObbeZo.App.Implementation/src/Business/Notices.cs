/*
 * Filters the notices from the notices service down to those that are active for the app channel
 * right now. A notice must list that channel and the current time must fall inside its show
 * window. If it also has both a cron schedule and a recurring duration, it stays only when the
 * schedule fired within the last duration. The filter is lazy, so these checks run when the caller
 * enumerates the result, not when the task completes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NCrontab;
using Galrivan.ObbeZo.App.Implementation.Model.Notices;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.Business;

public class Notices : INotices
{
    private static readonly TimeZoneInfo s_europeAmsterdamInfo = TimeZoneInfo.FindSystemTimeZoneById("Europe/Amsterdam");

    private INoticesService _noticesService;

    private ITimeService _timeService;

    public Notices(INoticesService noticesService, ITimeService timeService)
    {
        _noticesService = noticesService;
        _timeService = timeService;
    }

    public async Task<IEnumerable<Notice>> RetrieveActiveNoticesAsync()
    {
        var notices = await _noticesService.RetrieveNoticesAsync();

        return notices.Where(n =>
        {
            if (!(n.Channel.Contains(NoticeChannelType.ObbeZoApp) && n.ShowFrom <= _timeService.Now && n.ShowUntil >= _timeService.Now))
            {
                return false;
            }

            if (n.RecurringCronSchedule != null)
            {
                if (n.RecurringDuration != null)
                {
                    // Convert to Amsterdam time zone: TimeZoneInfo.Local doesn't always return the expected time zone.
                    DateTimeOffset now = TimeZoneInfo.ConvertTime(_timeService.Now.UtcDateTime, s_europeAmsterdamInfo);
                    // Parse throws on an invalid expression, and the exception surfaces while the
                    // caller enumerates the result.
                    var schedule = CrontabSchedule.Parse(n.RecurringCronSchedule);
                    // Example: a daily 08:00 schedule with a two-hour duration, checked at 09:30,
                    // searches from 07:30 to 09:30, finds 08:00, and keeps the notice. The same
                    // check at 10:30 finds nothing and drops it.
                    var start = now.Subtract(n.RecurringDuration.Value);
                    var occurrences = schedule.GetNextOccurrences(start.DateTime, now.DateTime);

                    if (!occurrences.Any())
                    {
                        return false;
                    }
                }
            }

            return true;
        });
    }
}
