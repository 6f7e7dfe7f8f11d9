/*
 * Command replacing an existing plate's text, addressed by parking system, place id and plate id.
 */
using Q = ELDANOR.Common;

namespace ELDANOR.Data.Models.Parking.Commands
{
    public class UpdateLicensePlateCommand
    {
        public Q.Parking System { get; set; }
        public int PlaceId { get; set; }
        public int LicensePlateId { get; set; }
        public string LicensePlate { get; set; }
    }
}
