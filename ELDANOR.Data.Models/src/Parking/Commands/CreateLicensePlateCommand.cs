/*
 * Command adding a license plate string to a parking place, addressed by parking system and place
 * id.
 */
using Q = ELDANOR.Common;

namespace ELDANOR.Data.Models.Parking.Commands
{
    public class CreateLicensePlateCommand
    {
        public Q.Parking System { get; set; }
        public int PlaceId { get; set; }
        public string LicensePlate { get; set; }
    }
}
