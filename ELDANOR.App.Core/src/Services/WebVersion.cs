/*
 * Checks whether the customer's frontend version from public settings is at least a given date and
 * build. The version must be four dot-separated integers, read as year, month, day and build.
 * TryExtractFrontendVersion checks the format and logs an analytics event for each kind of
 * failure, and any invalid version makes the comparison return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;

namespace ELDANOR.App.Core.Services
{
    public class WebVersion : IWebVersion
    {
        private readonly ICustomerService customerService;

        public WebVersion(ICustomerService customerService)
        {
            this.customerService = customerService;
        }

        /// <summary>
        /// Every failure log uses this event name and tells the cases apart by its "Message" value.
        /// </summary>
        private const string VerifyVersionFail = "VerifyFrontendVersionFailed";

        private static bool TryExtractFrontendVersion(string version, DateTime versionDate, out string[] segments)
        {
            segments = null;

            // Null, or text without a dot, fails here, and null is logged as "NULL".
            if (version?.Contains(".") != true)
            {
                EldanorApp.LogAnalytic(VerifyVersionFail, new Dictionary<string, string>
                {
                    { "Settings_Frontend", version ?? "NULL" },
                    { "Expected_Frontend", versionDate.ToString("yyyy MM dd") },
                    { "Message", "Invalid version" }
                });
                return false;
            }

            segments = version.Split('.');

            // For example, "1.2.3" has three segments and fails.
            if (segments.Length != 4)
            {
                EldanorApp.LogAnalytic(VerifyVersionFail, new Dictionary<string, string>
                {
                    { "Settings_Frontend", version },
                    { "Expected_Frontend", versionDate.ToString("yyyy MM dd") },
                    { "Message", $"Invalid section count {segments.Length}" }
                });
                return false;
            }

            // Each segment must parse as an int, so "1.2.3.x" fails, while signs and leading zeros
            // still pass.
            if (segments.Any(s => !int.TryParse(s, out _)))
            {
                EldanorApp.LogAnalytic(VerifyVersionFail, new Dictionary<string, string>
                {
                    { "Settings_Frontend", version },
                    { "Expected_Frontend", versionDate.ToString("yyyy MM dd") },
                    { "Message", "Invalid section" }
                });
                return false;
            }

            return true;
        }

        public bool GreaterEldanorFrontendVersion(DateTime versionDate, int buildNumber = 1)
        {
            // A missing Info or PublicSettings yields a null version, which is logged and returns
            // false.
            var info = customerService.Info;

            var version = info?.PublicSettings?.EldanorFrontendVersion;

            if (!TryExtractFrontendVersion(version, versionDate, out var segments))
            {
                return false;
            }


            // The segments are compared in order against year, month and day, and the first
            // unequal one decides. For example, an equal year with a larger month returns true
            // without checking day or build.
            for (var i = 0; i < 4; i++)
            {
                // The segments were validated above, so Parse does not throw here.
                var value = int.Parse(segments[i]);

                switch (i)
                {
                    case 0:
                        if (value > versionDate.Year)
                        {
                            return true;
                        }

                        if (value < versionDate.Year)
                        {
                            return false;
                        }

                        break;

                    case 1:
                        if (value > versionDate.Month)
                        {
                            return true;
                        }

                        if (value < versionDate.Month)
                        {
                            return false;
                        }

                        break;

                    case 2:
                        if (value > versionDate.Day)
                        {
                            return true;
                        }

                        if (value < versionDate.Day)
                        {
                            return false;
                        }

                        break;

                    case 3:
                        // On the same date, the build must be at least buildNumber. With the
                        // default of 1, build 3 passes and build 0 fails.
                        return value >= buildNumber;
                }
            }

            EldanorApp.LogAnalytic(VerifyVersionFail, new Dictionary<string, string>
                {
                    { "Settings_Frontend", version },
                    { "Expected_Frontend", versionDate.ToString("yyyy MM dd") },
                    { "Message", "Failed to compare values" }
                });
            return false;
        }
    }
}
