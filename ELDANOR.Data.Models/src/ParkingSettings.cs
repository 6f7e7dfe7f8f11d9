namespace ELDANOR.Data.Models
{
    /// <summary>
    /// Same fields as ParkZoneSettings but with differently cased names.
    /// </summary>
    public class ParkingSettings
    {
        public int parkZoneSettingsID { get; set; }

        /// <summary>
        /// Nyckel ifrån PZ
        /// </summary>
        public int ParkZoneClientKeys_ID { get; set; }
        public string clientKey { get; set; } = "";
        public string PermissionGroup { get; set; } = "";
        /// <summary>
        /// Hämtas från PZ = Users_ID
        /// </summary>
        public int UserIDFromParkZone { get; set; }
        public int MaxLicensePlates { get; set; }
        public string RegNo { get; set; } = "";
    }
}
