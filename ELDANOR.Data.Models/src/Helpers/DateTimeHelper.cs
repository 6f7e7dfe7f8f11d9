/*
 * Reads the local machine's current UTC offset, either as a TimeSpan or as text of the form sign,
 * two-digit hours, colon, two-digit minutes.
 */
using System;

namespace ELDANOR.Data.Models.Helpers
{
    public class DateTimeHelper
    {
        public static string GetTimeZoneOffsetAsString()
        {
            var ts = System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
            // The sign logic avoids a double minus. For +2:00, TotalMinutes >= 0 gives "+02:00".
            // For -5:30, Hours is -5, whose text already has "-", so the prefix is empty and
            // "{1:00}" yields "-05", giving "-05:30". For -0:30, Hours is 0, so "-" is prefixed,
            // giving "-00:30".
            return string.Format("{0}{1:00}:{2:00}", ts.TotalMinutes >= 0 ? "+" : ts.Hours.ToString().Contains("-") ? "" : "-", ts.Hours, Math.Abs(ts.Minutes));
        }

        public static TimeSpan GetTimeZoneOffset()
        {
            return System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
        }
    }
}
