/*
 * Parking providers by position, from CityParking as 0 to Apcoa as 2, each tagged with a display
 * name and the single license type it is allowed under.
 */
using System.ComponentModel;
using ELDANOR.Licenses;

namespace ELDANOR.Common
{
    public enum Parking
    {
        [Description("City Parkering")]
        [ELDANOR.EnumAttributes.AllowedLicenseType(new LicenseTypes[] { LicenseTypes.CityParking })]
        CityParking,


        [Description("ParkZone Parkering")]
        [ELDANOR.EnumAttributes.AllowedLicenseType(new LicenseTypes[] { LicenseTypes.ParkZone })]
        ParkZone,

        [Description("APCOA Parkering")]
        [ELDANOR.EnumAttributes.AllowedLicenseType(new LicenseTypes[] { LicenseTypes.APCOA })]
        Apcoa
    }
}
