using System;
using System.Linq;

namespace ELDANOR.Common.Absence
{
    /// <summary>
    /// Class that calculates the <c>dateslider</c> value when displaying an absence event.
    /// </summary>
    public static class CuttoffDayCalculator
    {
        /// <summary>
        /// Static method for determining value of <c>dateslider</c>.
        /// </summary>
        public static int CalculateDaysBackBasedOnCutoffMonthDay(int cutoffMonthDay)
        {
            // Returns whole days from the cutoff date up to today, so it is never negative.
            var cutOffDay = CalculateCutoffDateBasedOnMonthDay(cutoffMonthDay);

            return (DateTime.Now.Date - cutOffDay.Date).Days;
        }

        /// <summary>
        /// Static method for determining the first day of the current month if the cutoff day has been reached, otherwise the first day of the previous month.
        /// </summary>
        public static DateTime CalculateCutoffDateBasedOnMonthDay(int cutoffMonthDay)
        {
            var now = DateTime.Now;
            var currentDay = now.Day;
            // The number of days in the current month caps the cutoff day. For example, a cutoff of
            // 31 becomes 30 in April.
            var daysInCurrentMonth = DateTime.DaysInMonth(now.Year, now.Month);
            var cutoffDayThisMonth = Math.Min(cutoffMonthDay, daysInCurrentMonth);

            //If the cutoff day has been reached it means it should reset this month
            if (currentDay >= cutoffDayThisMonth)
            {
                return new DateTime(now.Year, now.Month, 1);
            }

            //We should reset last month
            var prevMonth = now.AddMonths(-1);
            return new DateTime(prevMonth.Year, prevMonth.Month, 1);
        }
    }
}
