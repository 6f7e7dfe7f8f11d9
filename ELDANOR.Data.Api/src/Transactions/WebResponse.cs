/*
 * Holds an HTTP status, the response JSON text and a version, each fixed by the constructor
 * because the properties have no setters.
 */
using System.Net;

namespace ELDANOR.Data.Api.Transactions
{
    public sealed class WebResponse
    {
        public WebResponse(HttpStatusCode statusCode, string jsonResponse, int version)
        {
            StatusCode = statusCode;
            JsonResponse = jsonResponse;
            Version = version;
        }

        public HttpStatusCode StatusCode { get; }

        public string JsonResponse { get; }

        public int Version { get; }
    }
}
