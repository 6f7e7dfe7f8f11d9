using ELDANOR.Common;

namespace ELDANOR.App.Core
{
    /// <summary>
    /// The numbers IDeviceInfoService.OperatingSystem reports, which are those of PhoneTypeClass.
    /// </summary>
    public static class OS
    {
        public const int Android = (int)PhoneTypeClass.Android;
    }
}
