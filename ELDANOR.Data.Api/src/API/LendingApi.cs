/*
 * Fetches the lending list with one GET to Routes.Lending.GetLending, with no query, body or extra
 * header. The inherited ExecuteAndHandleRequest is asked for the reply as a LendingItem array.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Lending;

namespace ELDANOR.Data.Api.API
{
    public class LendingApi : BaseApi, ILendingApi
    {
        public LendingApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<LendingItem[]> GetLending()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Lending.GetLending);

            return await ExecuteAndHandleRequest<LendingItem[]>(requestBuilder);
        }
    }
}
