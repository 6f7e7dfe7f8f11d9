/*
 * Holds one parking provider account's settings: a row id, the provider's client key id, company
 * key, password, permission group, provider user id, plate limit and registration number. Its
 * strings default to empty, not null.
 */
namespace ELDANOR.Data.Models
{
    public class ApcoaSettings
    {

        public int ApcoaSettingsId { get; set; }

        /// <summary>
        /// Nyckel ifrån APCOA = ParkZone_ClientKeys_ID
        /// </summary>
        public int ApcoaClientKeysId { get; set; }
        public string CompanyKey { get; set; } = "";
        public string Password { get; set; } = "";
        public string PermissionGroup { get; set; } = "";
        /// <summary>
        /// Hämtas från ParkZone = Users_ID
        /// </summary>
        public int UserIdFromParkZone { get; set; }
        public int MaxLicensePlates { get; set; }
        public string RegNo { get; set; } = "";
    }
}
