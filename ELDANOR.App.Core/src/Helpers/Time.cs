/*
 * Acts as a central clock: Now goes through the replaceable NowGetter delegate, and UnixTime gives
 * whole seconds since the Unix epoch.
 */
using System;

namespace ELDANOR.App.Core.Helpers
{
    public static class Time
    {
        public static DateTime Now => NowGetter();
        
        /// <summary>
        /// Assigning this delegate changes what Now returns for every caller.
        /// </summary>
        public static Func<DateTime> NowGetter = () => DateTime.Now;

        public static long UnixTime(this DateTime date)
        {
            // Local and unspecified values are converted to UTC first, and the fractional seconds
            // are truncated.
            return (long)(date.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
