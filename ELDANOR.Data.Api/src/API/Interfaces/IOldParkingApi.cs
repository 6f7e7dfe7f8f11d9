using System.Threading.Tasks;
using ELDANOR.Data.Models.Parking;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>Provides methods related to parking.</summary>
    public interface IOldParkingApi
    {
        /// <summary>Gets all parking user settings.</summary>
        Task<ParkingUserSettingNew[]> GetParkingUserSettingsParking();

        /// <summary>Returns a list of ParkingPlaces.</summary>
        Task<ParkingPlace[]> GetParkingPlaces();

        /// <summary>Creates a new ParkingRegistration.</summary>
        /// <param name="registration">The <see cref="Registration"/> to create.</param>
        Task CreateParkingRegistration(Registration registration);

        /// <summary>Updates the specified ParkingRegistration.</summary>
        /// <param name="registration">The <see cref="Registration"/> to update.</param>
        Task UpdateParkingRegistration(Registration registration);

        /// <summary>Returns all ParkingRegistrations for a specific system, place and adminId.</summary>
        /// <param name="systemType">The system type for the registrations.</param>
        /// <param name="placeId">The place to get registrations for.</param>
        /// <param name="adminId">The admin to get registrations for.</param>
        /// <returns>All the registrations.</returns>
        Task<Registration[]> GetParkingRegistrations(Common.Parking systemType, int placeId, int adminId);

        /// <summary>Deletes the specified ParkingRegistration.</summary>
        /// <param name="registration">The parking to delete.</param>
        Task DeleteParkingRegistration(Registration registration);
    }
}
