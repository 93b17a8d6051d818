/*
 * Describes a notice with per-language texts, a display window, optional cron-based recurrence
 * with a duration, and target channels.
 */
using NCrontab;

namespace Galrivan.ObbeZo.App.Implementation.Model.Notices;

public class Notice
{
    public IEnumerable<NoticeContent> Contents { get; set; }
    public DateTimeOffset ShowFrom { get; set; }
    public DateTimeOffset ShowUntil { get; set; }
    public string RecurringCronSchedule { get; set; }
    public TimeSpan? RecurringDuration { get; set; }
    public IEnumerable<NoticeChannelType> Channel { get; set; }
}
