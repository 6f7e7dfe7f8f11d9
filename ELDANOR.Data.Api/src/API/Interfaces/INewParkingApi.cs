using System.Threading.Tasks;
using ELDANOR.Common;
using ELDANOR.Data.Models.Parking;
using ELDANOR.Data.Models.Parking.Commands;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Its ParkingPlace comes from ELDANOR.Data.Models.Parking, which is a different type from the
    /// ParkingPlace in IOldParkingApi.
    /// </summary>
    public interface INewParkingApi
    {
        Task<ParkingPlace[]> GetParkingPlaces();
        /// <summary>
        /// Plates are queried per place and per parking system.
        /// </summary>
        Task<ParkingPlate[]> GetParkingPlates(int placeId, Parking system);

        Task CreateLicensePlate(CreateLicensePlateCommand command);
        Task UpdateLicensePlate(UpdateLicensePlateCommand command);
        Task DeleteLicensePlate(DeleteLicensePlateCommand command);

    }
}
