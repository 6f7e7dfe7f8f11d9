/*
 * Turns dates, times and timetable items into display strings. Some use fixed numeric layouts.
 * Others use culture patterns from Translator.Instance.Language, with a hand-built fallback when
 * formatting throws FormatException. Timetable items become 24-hour start–end ranges, and the long
 * forms get their first character upper-cased.
 */
using System;
using System.Globalization;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.Services;

namespace ELDANOR.App.Core.Helpers
{
    public static class DateTimeHelper
    {
        public static string ToEldanorString(this DateTime dt)
        {
            // The day comes first and every part is zero-padded, e.g. 5 March 2018 at 09:07 gives
            // 05/03/2018 09:07.
            return $"{dt.Day:D2}/{dt.Month:D2}/{dt.Year:D4} {dt.Hour:D2}:{dt.Minute:D2}";
        }
        
        public static string GetEldanorShortDateString(this DateTime date)
        {
            // The day is not padded, and the month abbreviation comes from the current culture
            // rather than the translator language.
            return $"{date.Day} {date:MMM} {date:yyyy}";
        }

        /// <summary>
        /// Get 'formatted' date. 
        /// </summary>
        /// <returns>Eg. Friday d. 15 Jun 2018</returns>
        public static string GetEldanorDateString(this DateTime date)
        {
            try
            {
                // "D" is the culture's long date pattern.
                return date.ToString("D", Translator.Instance.Language).FirstCharToUpper();
            }
            catch (FormatException)
            {
                var dayName = DateTimeFormatInfo.GetInstance(Translator.Instance.Language).GetDayName(date.DayOfWeek);
                return $"{dayName.FirstCharToUpper()} d. {date.Day} {date:MMM} {date:yyyy}";
            }
        }

        /// <summary>
        /// Get 'formatted' date with time. 
        /// </summary>
        /// <returns>Eg. Friday d. 15 Jun 2018 v 10.21</returns>
        public static string GetEldanorDateTimeString(this DateTime date)
        {
            try
            {
                // Midnight values are treated as date-only, so the time part is dropped.
                if (date.TimeOfDay == TimeSpan.Zero)
                {
                    return date.ToString("D", Translator.Instance.Language).FirstCharToUpper();
                }

                // "f" is the long date followed by the short time.
                return date.ToString("f", Translator.Instance.Language).FirstCharToUpper();
            }
            catch (FormatException)
            {
                var dayName = DateTimeFormatInfo.GetInstance(Translator.Instance.Language).GetDayName(date.DayOfWeek);
                return $"{dayName.FirstCharToUpper()} d. {date.Day} {date:MMM} {date:yyyy} {date:HH}:{date:mm}";
            }
        }

        /// <summary>
        /// Get a timeframe from a IBaseTimetable item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetStartEndTime(this IBaseTimetable item)
        {
            // HH is the 24-hour clock, so 13:05 to 14:00 gives "13:05 - 14:00".
            return $"{item.StartTime:HH:mm} - {item.EndTime:HH:mm}";
        }

        public static string GetTimeOfDay(this TimeSpan item)
        {
            // Only the Hours component is used, so a span of 26 h 5 min gives 02:05.
            return $"{item.Hours:D2}:{item.Minutes:D2}";
        }
    }
}
