/*
 * Command naming the license plate to delete by parking system, place id and plate id.
 */
using Q = ELDANOR.Common;

namespace ELDANOR.Data.Models.Parking.Commands
{
    public class DeleteLicensePlateCommand
    {
        public Q.Parking System { get; set; }
        public int PlaceId { get; set; }
        public int LicensePlateId { get; set; }
    }
}
