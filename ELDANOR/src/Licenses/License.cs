/*
 * Pairs a license type with the date and time it expires.
 */
using System;

namespace ELDANOR.Licenses
{
    public class License
    {
        public LicenseTypes LicenseType;
        public DateTime ExpiresOn;
    }
}
