/*
 * Wraps the device clock and formats timestamps for display. Inputs are converted to local time
 * before comparing or formatting. IsToday and IsYesterday compare calendar dates against Now. The
 * label methods then pick localized "Today"/"Yesterday" text, a placeholder for null, or a format
 * string applied with the current UI culture. Now and ToLocalTime are virtual, so a subclass can
 * fix the clock and time zone.
 */
using System.Globalization;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.Services
{
    public class TimeService : ITimeService
    {
        public virtual DateTimeOffset Now
            => DateTimeOffset.Now;

        public virtual DateTimeOffset? ToLocalTime(DateTimeOffset? dateTimeOffset)
        {
            return dateTimeOffset?.ToLocalTime();
        }

        /// <summary>
        /// A null input gives a null date, which never equals Now.Date, so the result is false.
        /// </summary>
        public bool IsToday(DateTimeOffset? dateTimeOffset)
            => ToLocalTime(dateTimeOffset)?.Date == Now.Date;

        public bool IsYesterday(DateTimeOffset? dateTimeOffset)
            => ToLocalTime(dateTimeOffset)?.Date == Now.Date.AddDays(-1);

        /// <summary>
        /// Null yields an empty string; otherwise Today is checked before Yesterday, and only then
        /// is the given format applied.
        /// </summary>
        public string? GetDateTimeLabel(DateTimeOffset? dateTimeOffset, string format, bool showCurrentDateText = true)
        {
            if (dateTimeOffset is null)
            {
                return string.Empty;
            }
            DateTimeOffset value = (DateTimeOffset)dateTimeOffset;
            if (showCurrentDateText && IsToday(value))
            {
                return AppResources.Today;
            }
            if (showCurrentDateText && IsYesterday(value))
            {
                return AppResources.Yesterday;
            }
            // With showCurrentDateText false, a date from today is still formatted as a plain
            // date.
            return ToLocalTime(value)?.ToString(format, CultureInfo.CurrentUICulture);
        }

        public string? GetTimeLabel(DateTimeOffset? dateTimeOffset)
        {
            if (dateTimeOffset is null)
            {
                // Null gets a localized placeholder rather than an empty string.
                return AppResources.EmptyTimeFormat;
            }
            return ToLocalTime(dateTimeOffset)?.ToString(AppResources.TimeFormat, CultureInfo.CurrentUICulture);
        }
        public string? GetTimeLabelForAccessibility(DateTimeOffset? dateTimeOffset)
        {
            if (dateTimeOffset is null)
            {
                return AppResources.EmptyTimeFormatForAccessibility;
            }
            return ToLocalTime(dateTimeOffset)?.ToString(AppResources.TimeFormatForAccessibility, CultureInfo.CurrentUICulture);
        }
    }
}
