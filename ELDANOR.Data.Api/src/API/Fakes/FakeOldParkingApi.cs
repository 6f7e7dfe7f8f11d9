using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.Common;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models.Parking;

namespace ELDANOR.Data.Api.API.Fakes
{
    /// <summary>
    /// The user settings list one parking place. Everything else comes back empty, and writes are
    /// discarded.
    /// </summary>
    public class FakeOldParkingApi : IOldParkingApi
    {
        public Task<ParkingUserSettingNew[]> GetParkingUserSettingsParking()
        {
            return Task.FromResult(JsonConvert.DeserializeObject<ParkingUserSettingNew[]>("[{\"ParkingPlaces_ID\":1,\"ParkingAdminServers_ID\":0,\"Description\":\"CV Plads 180 Ansatte\",\"SystemType\":1}]\r\n"));
        }

        public Task<ParkingPlace[]> GetParkingPlaces()
        {
            return Task.FromResult(new ParkingPlace[0]);
        }

        /// <summary>
        /// Nothing is stored, so a registration created here never appears in
        /// GetParkingRegistrations.
        /// </summary>
        public Task CreateParkingRegistration(Registration registration)
        {
            return Task.CompletedTask;
        }

        public Task UpdateParkingRegistration(Registration registration)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// All arguments are ignored; the result is always an empty array.
        /// </summary>
        public Task<Registration[]> GetParkingRegistrations(Parking systemType, int placeId, int adminId)
        {
            return Task.FromResult(new Registration[0]);
        }

        public Task DeleteParkingRegistration(Registration registration)
        {
            return Task.CompletedTask;
        }
    }
}
