using Jeffijoe.HttpClientGoodies;

namespace ELDANOR.Data.Api.Helpers
{
    public static class ApiHelper
    {
        /// <summary>
        /// Asks for the given version of an endpoint with the X-ELDANOR-Version header, as WebApi
        /// does.
        /// </summary>
        public static RequestBuilder AddEldanorVersion(RequestBuilder requestBuilder, int version)
        {
            return requestBuilder.AddHeader("X-ELDANOR-Version", version.ToString());
        }
    }
}
