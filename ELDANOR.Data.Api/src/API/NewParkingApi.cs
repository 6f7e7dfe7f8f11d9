/*
 * Reads parking places and the plates of one place from the new parking routes. It creates,
 * updates or deletes a licence plate by posting the command object through the inherited PostJson.
 * Every call ends in the inherited ExecuteAndHandleRequest, and the three write calls ask it for
 * no result. The calls share no state.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Common;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Parking;
using ELDANOR.Data.Models.Parking.Commands;

namespace ELDANOR.Data.Api.API
{
    public class NewParkingApi : BaseApi, INewParkingApi
    {
        public NewParkingApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<ParkingPlace[]> GetParkingPlaces()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.NewParking.GetParkingPlaces);

            return await ExecuteAndHandleRequest<ParkingPlace[]>(requestBuilder);
        }

        /// <summary>
        /// Query keys come from nameof, so renaming placeId or system also renames the key the
        /// server reads. RequestBuilder writes each value with Convert.ToString: placeId 7 and a
        /// system numbered 2 become placeId=7&amp;system=2. That text follows "?", or "&amp;" when
        /// the route already has a query.
        /// </summary>
        public async Task<ParkingPlate[]> GetParkingPlates(int placeId, Parking system)
        {
            // Numbers go in the query as they are, not Base64URL-encoded, as WebService sent the
            // parking ids; the system is sent as its number.
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.NewParking.GetParkingPlates)
                .AddQueries(new[]
                {
                    new KeyValuePair<string, object>(nameof(placeId), placeId),
                    new KeyValuePair<string, object>(nameof(system), (int)system),
                });

            return await ExecuteAndHandleRequest<ParkingPlate[]>(requestBuilder);
        }

        public async Task CreateLicensePlate(CreateLicensePlateCommand command)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.NewParking.CreateRegistration, command));
        }

        public async Task UpdateLicensePlate(UpdateLicensePlateCommand command)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.NewParking.UpdateRegistration, command));
        }

        public async Task DeleteLicensePlate(DeleteLicensePlateCommand command)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.NewParking.DeleteRegistration, command));
        }
    }
}
