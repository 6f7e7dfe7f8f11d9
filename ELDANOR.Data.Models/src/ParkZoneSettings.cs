namespace ELDANOR.Data.Models
{
    public class ParkZoneSettings
    {
        /// <summary>
        /// Primary key referenced by ParkingUserSetting.ParkZoneSettingsId.
        /// </summary>
        public int ParkZoneSettingsId { get; set; }

        /// <summary>
        /// Nyckel ifrån PZ
        /// </summary>
        public int ParkZoneClientKeysId { get; set; }
        public string ClientKey { get; set; } = "";
        public string PermissionGroup { get; set; } = "";
        /// <summary>
        /// Hämtas från PZ = Users_ID
        /// </summary>
        public int UserIdFromParkZone { get; set; }
        /// <summary>
        /// Upper bound on plates per user; zero is the unset default.
        /// </summary>
        public int MaxLicensePlates { get; set; }
        public string RegNo { get; set; } = "";
    }
}
