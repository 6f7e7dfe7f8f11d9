/*
 * Reads the link list with a single GET to Routes.Links.GetLinks, with no query, body or extra
 * header. The built request goes to the inherited ExecuteAndHandleRequest, which is asked for a
 * LinkItem array.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API
{
    public class LinksApi : BaseApi, ILinksApi
    {
        public LinksApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<LinkItem[]> GetLinks()
        {
            // The route's action is GetLinkCollection, the name the server knows it by.
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Links.GetLinks);

            return await ExecuteAndHandleRequest<LinkItem[]>(requestBuilder);
        }
    }
}
