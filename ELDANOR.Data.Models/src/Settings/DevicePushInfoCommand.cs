/*
 * Carries a device's ID, push token and OS type as one data object.
 */
namespace ELDANOR.Data.Models.Settings
{
    public class DevicePushInfoCommand
    {
        public string DeviceID { get; set; }
        public string DeviceToken { get; set; }
        public ELDANOR.Common.PhoneTypeClass DeviceOS { get; set; }
    }
}
