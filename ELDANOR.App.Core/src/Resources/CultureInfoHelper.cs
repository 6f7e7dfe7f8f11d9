/*
 * Picks the culture for the app. A positive forced language setting wins: 6 and 1030 map to da-DK,
 * 9 and 1033 map to en-US, and other values are tried as a culture id. Otherwise the native
 * culture supplied through FetchNativeCulture is used, or the current culture if none is supplied.
 */
using System;
using System.Globalization;

using ELDANOR.App.Core.Models;

namespace ELDANOR.App.Core.Resources
{
    public static class CultureInfoHelper
    {
        /// <summary>
        /// When left null, or when it returns null, GetCultureInfo falls back to
        /// CultureInfo.CurrentCulture.
        /// </summary>
        public static Func<CultureInfo> FetchNativeCulture;

        public static CultureInfo GetCultureInfo()
        {
            switch (GlobalConfig.Config.ForcedLanguage)
            {
                case 6:
                case 1030:
                    return new CultureInfo("da-DK");
                case 9:
                case 1033:
                    return new CultureInfo("en-US");

                default:

                    if (GlobalConfig.Config.ForcedLanguage > 0)
                    {
                        // An id with no matching culture throws CultureNotFoundException, which is
                        // swallowed so the native fallback below is used.
                        try
                        {
                            return new CultureInfo(GlobalConfig.Config.ForcedLanguage);
                        }
                        catch (CultureNotFoundException)
                        {
                        }
                    }

                    return FetchNativeCulture?.Invoke() ?? CultureInfo.CurrentCulture;
            }
        }
    }
}
