using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.Data.Api.API
{
    /// <summary>
    /// Client for the school directory, which lists the schools and the address of each school's
    /// server. The directory is not the school's server, so its routes are absolute.
    /// </summary>
    public class AzureApi : BaseApi, IAzureApi
    {
        /// <summary>
        /// The directory's address; a mutable static field like the BaseUrl fields in Routes, so a
        /// run can point it at another host.
        /// </summary>
        public static string BaseUrl = "https://appcustomersettings.example/api";

        public AzureApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<Customer[]> GetSchoolTargets()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(BaseUrl + "/GetCustomers");

            return await ExecuteAndHandleRequest<Customer[]>(requestBuilder);
        }

        public async Task<Customer> UrlInfo(int id)
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(BaseUrl + "/GetCustomerUrl/{id}")
                .AddUriSegment("id", id);

            return await ExecuteAndHandleRequest<Customer>(requestBuilder);
        }

        public class Customer
        {
            public int CustomerId { get; set; }

            public string SchoolName { get; set; }

            /// <summary>
            /// The address of the school's server.
            /// </summary>
            public string Url { get; set; }

            /// <summary>
            /// The school's logo as base64 text, or null.
            /// </summary>
            public string Icon { get; set; }
        }
    }
}
