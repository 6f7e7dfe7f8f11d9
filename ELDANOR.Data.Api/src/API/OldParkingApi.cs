/*
 * Talks to the old parking routes: reads user settings and parking places, lists the registrations
 * for a system, place and admin, and creates, updates or deletes a Registration by posting it
 * through the inherited PostJson. Each call builds its own RequestBuilder and ends in the
 * inherited ExecuteAndHandleRequest, so no state is shared and no call order is needed.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Helpers;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Parking;

namespace ELDANOR.Data.Api.API
{
    public class OldParkingApi : BaseApi, IOldParkingApi
    {
        public OldParkingApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        /// <summary>
        /// ApiHelper.AddEldanorVersion adds the header X-ELDANOR-Version with the text "2".
        /// RequestBuilder keeps that header and copies it onto the message, without validation,
        /// when the request is built.
        /// </summary>
        public async Task<ParkingUserSettingNew[]> GetParkingUserSettingsParking()
        {
            // Version 2 of GetUserSettings, the one WebService read these settings with.
            var requestBuilder = ApiHelper.AddEldanorVersion(new RequestBuilder()
                                               .Method(HttpMethod.Get)
                                               .ResourceUri(Routes.OldParking.GetUserSettings), 2);

            return await ExecuteAndHandleRequest<ParkingUserSettingNew[]>(requestBuilder);
        }

        public async Task<ParkingPlace[]> GetParkingPlaces()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.OldParking.GetParkingPlaces);

            return await ExecuteAndHandleRequest<ParkingPlace[]>(requestBuilder);
        }

        /// <summary>
        /// Create, update and delete all post the whole Registration; they differ only in the
        /// route.
        /// </summary>
        public async Task CreateParkingRegistration(Registration registration)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.OldParking.CreateParkingRegistration, registration));
        }

        public async Task UpdateParkingRegistration(Registration registration)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.OldParking.UpdateParkingRegistration, registration));
        }

        /// <summary>
        /// The keys are written in the order systemType, placeId, adminId, each value through
        /// Convert.ToString. So a system numbered 1, placeId 4 and adminId 9 give
        /// systemType=1&amp;placeId=4&amp;adminId=9.
        /// </summary>
        public async Task<Registration[]> GetParkingRegistrations(Common.Parking systemType, int placeId, int adminId)
        {
            // The three numbers go in the query unencoded, as WebService sent them.
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.OldParking.GetParkingRegistrations)
                .AddQueries(new[]
                {
                    new KeyValuePair<string, object>(nameof(systemType), (int)systemType),
                    new KeyValuePair<string, object>(nameof(placeId), placeId),
                    new KeyValuePair<string, object>(nameof(adminId), adminId),
                });

            return await ExecuteAndHandleRequest<Registration[]>(requestBuilder);
        }

        public async Task DeleteParkingRegistration(Registration registration)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.OldParking.DeleteParkingRegistration, registration));
        }
    }
}
