/*
 * Pairs a registration number and its string timestamps with two integer ids. Its text fields
 * default to empty strings.
 */
namespace ELDANOR.Data.Models
{
    public class ParkingRegistrationWrapper
    {
        public int ParkzoneId { get; set; }
        public int ApcoaId { get; set; }
        public string RegNo { get; set; } = "";
        public string WhenUpdated { get; set; } = "";
        public string WhenCreated { get; set; } = "";
    }
}
