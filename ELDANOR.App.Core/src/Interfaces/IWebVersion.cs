/*
 * Compares the frontend version against a date and a build number, which defaults to 1.
 */
using System;

namespace ELDANOR.App.Core.Interfaces
{
    public interface IWebVersion
    {
        bool GreaterEldanorFrontendVersion(DateTime versionDate, int buildNumber = 1);
    }
}
