/*
 * Turns dates and time spans into text using the patterns of the culture that is current when the
 * class is first used. The string overload of FormatTimeSpan maps two-letter codes onto the enum
 * overload and passes any other text through as a TimeSpan format string.
 */
using System;
using System.Globalization;

namespace Pelrimex.AppComm
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// Read once at type initialization, so a later change to CultureInfo.CurrentCulture does
        /// not affect the output.
        /// </summary>
        static readonly CultureInfo Culture = CultureInfo.CurrentCulture;

        public static string FormatDateTime(DateTimeFormatSpecifier dateTimeFormatSpecifier, DateTime dateTime)
        {
            switch (dateTimeFormatSpecifier)
            {
                case DateTimeFormatSpecifier.FullDateTimePattern:
                    return dateTime.ToString(Culture.DateTimeFormat.FullDateTimePattern);
                case DateTimeFormatSpecifier.LongDatePattern:
                    return dateTime.ToString(Culture.DateTimeFormat.LongDatePattern);
                case DateTimeFormatSpecifier.LongTimePattern:
                    return dateTime.ToString(Culture.DateTimeFormat.LongTimePattern);
                case DateTimeFormatSpecifier.MonthDayPattern:
                    return dateTime.ToString(Culture.DateTimeFormat.MonthDayPattern);
                case DateTimeFormatSpecifier.ShortDatePattern:
                    return dateTime.ToString(Culture.DateTimeFormat.ShortDatePattern);
                case DateTimeFormatSpecifier.ShortTimePattern:
                    return dateTime.ToString(Culture.DateTimeFormat.ShortTimePattern);
                case DateTimeFormatSpecifier.YearMonthPattern:
                    return dateTime.ToString(Culture.DateTimeFormat.YearMonthPattern);
                default:
                    throw new ArgumentOutOfRangeException("dateTimeFormatSpecifier", dateTimeFormatSpecifier, "Unknown dateTimeFormatSpecifier");
            }
        }

        public static string FormatTimeSpan(TimeSpanFormatSpecifier timeSpanFormatSpecifier, TimeSpan timeSpan)
        {
            switch (timeSpanFormatSpecifier)
            {
                // Totals are cast to int, which truncates toward zero: 1 day 23 hours has
                // TotalDays 1.96 and gives "1", and -90 minutes has TotalHours -1.5 and gives
                // "-1".
                case TimeSpanFormatSpecifier.TotalDays:
                    return ((int)timeSpan.TotalDays).ToString(Culture);
                case TimeSpanFormatSpecifier.TotalHours:
                    return ((int)timeSpan.TotalHours).ToString(Culture);
                case TimeSpanFormatSpecifier.TotalMinutes:
                    return ((int)timeSpan.TotalMinutes).ToString(Culture);
                case TimeSpanFormatSpecifier.TotalSeconds:
                    return ((int)timeSpan.TotalSeconds).ToString(Culture);
                case TimeSpanFormatSpecifier.ShortTime:
                    // The span is added to today's midnight so the culture's time pattern can be
                    // applied. Only the time of day shows, so 25 hours 30 minutes displays as 1:30
                    // AM under a 12-hour pattern, and a negative span lands on the previous day.
                    var shortTime = DateTime.Today
                                       .Add(timeSpan);
                    return shortTime.ToString(Culture.DateTimeFormat.ShortTimePattern);
                case TimeSpanFormatSpecifier.LongTime:
                    var longTime = DateTime.Today
                                       .Add(timeSpan);
                    return longTime.ToString(Culture.DateTimeFormat.LongTimePattern);
                default:
                    throw new ArgumentOutOfRangeException("timeSpanFormatSpecifier", timeSpanFormatSpecifier, "Unknown timeSpanFormatSpecifier");
            }
        }

        public static string FormatTimeSpan(string timeSpanFormatSpecifier, TimeSpan timeSpan)
        {
            // Codes are matched case-sensitively, so "dd" does not match "DD" and falls to the
            // default branch.
            switch (timeSpanFormatSpecifier)
            {
                case "DD":
                    return FormatTimeSpan(TimeSpanFormatSpecifier.TotalDays, timeSpan);
                case "HH":
                    return FormatTimeSpan(TimeSpanFormatSpecifier.TotalHours, timeSpan);
                case "MM":
                    return FormatTimeSpan(TimeSpanFormatSpecifier.TotalMinutes, timeSpan);
                case "SS":
                    return FormatTimeSpan(TimeSpanFormatSpecifier.TotalSeconds, timeSpan);
                case "ST":
                    return FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, timeSpan);
                case "LT":
                    return FormatTimeSpan(TimeSpanFormatSpecifier.LongTime, timeSpan);
                default:
                    // Any other value is used as a TimeSpan custom format, where "dd" gives the
                    // two-digit days component, e.g. "02" for 2.5 days. An invalid format throws
                    // FormatException.
                    return timeSpan.ToString(timeSpanFormatSpecifier, Culture);
            }
        }
    }
}
