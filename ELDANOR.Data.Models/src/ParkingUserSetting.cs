namespace ELDANOR.Data.Models
{
    /// <summary>
    /// Behövs en sådan här mellantabell för att som sedan kopplas till Eldanor.Parkingtabellen
    /// </summary>
    public class ParkingUserSetting
    {
        /// <summary>
        /// Kopplas till parkzonsettingsid i Eldanor.Parkingtabellen
        /// </summary>
        public int ParkZoneSettingsId { get; set; }
        /// <summary>
        /// Kopplas till apcoasettingsid i Eldanor.Parkingtabellen
        /// </summary>
        public int ApcoaSettingsId { get; set; }
        /// <summary>
        /// Free text with no default, so it may be null.
        /// </summary>
        public string Description { get; set; }

    }
}
