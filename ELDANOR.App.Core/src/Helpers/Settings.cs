/*
 * Keeps the analytics consent choice in persistent app settings as a three-state value and applies
 * it to App Center Analytics each time it is set.
 */
using Microsoft.AppCenter.Analytics;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace ELDANOR.App.Core.Helpers
{
    public static class Settings
    {
        private static ISettings AppSettings
        {
            get { return CrossSettings.Current; }
        }

        #region Setting Constants

        private const string CollectAnalyticsKey = "collect_analytics_key";

        #endregion

        public static bool? CollectAnalytics
        {
            get
            {
                // The value is stored as 0 for no choice yet, 1 for declined and 2 for accepted;
                // any other number also reads as null.
                switch (AppSettings.GetValueOrDefault(CollectAnalyticsKey, 0))
                {
                    case 1:
                        return false;
                    case 2:
                        return true;
                    default:
                        return null;
                }
            }
            set
            {
                int storedValue = 0;

                if (value.HasValue)
                {
                    storedValue = value.GetValueOrDefault() ? 2 : 1;
                }

                AppSettings.AddOrUpdateValue(CollectAnalyticsKey, storedValue);

                // The call is not awaited, and a null value counts as false, so clearing the
                // choice also turns analytics off.
                _ = Analytics.SetEnabledAsync(value.GetValueOrDefault());
            }
        }
    }
}
