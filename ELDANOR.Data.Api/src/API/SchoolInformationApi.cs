/*
 * Fetches the school's information record with one GET request. The route comes from
 * Routes.SchoolInformation, and the builder goes to the inherited typed ExecuteAndHandleRequest,
 * which returns the SchoolInformation result. Configuration and logger are passed to the base
 * class.
 */
namespace ELDANOR.Data.Api.API
{

    #region

    using System.Net.Http;
    using System.Threading.Tasks;
    using Common;
    using Config;
    using Interfaces;
    using ELDANOR.Data.Api.Interfaces;
    using Jeffijoe.HttpClientGoodies;
    using Models.SchoolInformation;
    using Resources;

    #endregion

    public class SchoolInformationApi : BaseApi, ISchoolInformationApi
    {

        public SchoolInformationApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<SchoolInformation> GetSchoolInformation()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.SchoolInformation.GetSchoolInformation);

            return await ExecuteAndHandleRequest<SchoolInformation>(requestBuilder);
        }

    }

}
