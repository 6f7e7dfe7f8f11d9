/*
 * Sends requests to the API through one HttpClient per instance and returns a WebResponse that
 * holds the status code, the body and the version read from the response header. RunRequest takes
 * the HTTP method from the request's runtime type, builds the URI with CreateRouteUri and
 * GenerateUriParams, and lets config.Modify adjust the message before sending. A POST body and any
 * parameter marked Encode are Base64Url-encoded. Each failure is logged with its elapsed time, and
 * a status is chosen by exception type when none was received.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Api.Transactions;
using WebResponse = ELDANOR.Data.Api.Transactions.WebResponse;

[assembly: InternalsVisibleTo("ELDANOR.TestLib")]
namespace ELDANOR.Data.Api.Services
{
    /// <summary>
    /// Sends GET or POST requests to the ELDANOR API and turns transport failures into status codes
    /// instead of exceptions.
    /// </summary>
    public class WebApi : IWebApi
    {
        /// <summary>
        /// Set once from the request type. It decides inside the try block whether a body is
        /// attached.
        /// </summary>
        enum HttpContentType
        {
            RestGet,
            RestPost
        }        

        private readonly IWebApiConfig config;
        private readonly ILogger log;
        /// <summary>
        /// Reused for every request from this instance. It carries the decompression and
        /// Accept-Encoding defaults set in the constructor.
        /// </summary>
        private readonly HttpClient httpClient;

        public WebApi(IWebApiConfig config, ILogger log)
        {
            this.config = config;
            this.log = log;

            var httpClientHandler = new HttpClientHandler();
            // Automatic decompression is enabled only where the handler supports it. The
            // Accept-Encoding headers below are added either way.
            if (httpClientHandler.SupportsAutomaticDecompression)
                httpClientHandler.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            httpClient = new HttpClient(httpClientHandler);
            httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new System.Net.Http.Headers.StringWithQualityHeaderValue("gzip"));
            httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new System.Net.Http.Headers.StringWithQualityHeaderValue("deflate"));
            // After 30 seconds SendAsync throws TaskCanceledException, which RunRequest turns into
            // RequestTimeout.
            httpClient.Timeout = new TimeSpan(0, 0, 30);
        }

        public async Task<WebResponse> RunRequest(EldanorRawRequest request)
        {
            HttpContentType contentType;

            switch (request)
            {
                case EldanorGetRequest _:
                    contentType = HttpContentType.RestGet;
                    break;
                case EldanorPostRequest _:
                    contentType = HttpContentType.RestPost;
                    break;
                default:
                    // Any other request subtype fails here, before a URI is built or anything is
                    // sent.
                    throw new InvalidOperationException();
            }

            var uri = CreateRouteUri(request);
            var param = GenerateUriParams(request.Payload?.UrlParameters);

            // statusCode stays 0 until the body has been read. A failure before that point
            // therefore reaches the catch blocks with 0, and IfZero replaces it. version keeps 1
            // unless a response header supplies another value.
            var statusCode = default(HttpStatusCode);
            int version = 1;

            string payload;

            var req = new HttpRequestMessage
            {
                RequestUri = uri,
            };

            // The version header is sent only for a positive XUMSVersion.
            if (request.XUMSVersion > 0)
                req.Headers.Add("X-ELDANOR-Version", request.XUMSVersion.ToString());

            // param already starts with "?", so it is appended to the route as is, for example
            // "…/api/T/v" plus "?a=1&b=2".
            if (!string.IsNullOrEmpty(param))
                req.RequestUri = new Uri(req.RequestUri + param);

            // Modify request according to login provider
            config.Modify(req);

            var start = DateTime.Now;
            try
            {
                switch (contentType)
                {
                    case HttpContentType.RestGet:
                        req.Method = HttpMethod.Get;
                        break;

                    case HttpContentType.RestPost:
                        var postRequest = (EldanorPostRequest)request;
                        req.Method = HttpMethod.Post;

                        // A string body and a byte[] body are each Base64Url-encoded. A null
                        // payload or body sends an empty string.
                        var stringData = postRequest.Payload?.Body as string;
                        var byteData = postRequest.Payload?.Body as byte[];
                        var str = postRequest.Payload?.Body != null ?
                                stringData != null ?
                                    Base64UrlEncoder.Encode(stringData) : Base64UrlEncoder.Encode(byteData) :
                            string.Empty;

                        // StringContent sends the encoded text as text/plain in UTF-8.
                        req.Content = new StringContent(str);
                        break;
                    default:
                        throw new InvalidOperationException("WebApi HttpContentType not set");
                }
                var response = await httpClient.SendAsync(req);

                payload = await response.Content.ReadAsStringAsync();
                statusCode = response.StatusCode;
                version = GetHeaderVersion(response.Headers);
            }
            catch (TaskCanceledException e)
            {
                log.LogException(e, new Dictionary<string, string>
                {
                    {"Duration", string.Format("{0:F2} secs", (DateTime.Now - start).TotalSeconds) }
                });
                // A timeout before any response gives IfZero(0, RequestTimeout), which is 408. The
                // body is the exception text.
                return new WebResponse(IfZero(statusCode, HttpStatusCode.RequestTimeout), e.ToString(), version);
            }
            catch (HttpRequestException e)
            {
                log.LogException(e, new Dictionary<string, string>
                {
                    {"Duration", string.Format("{0:F2} secs", (DateTime.Now - start).TotalSeconds) }
                });
                // A transport failure without a status becomes BadRequest.
                return new WebResponse(IfZero(statusCode, HttpStatusCode.BadRequest), e.ToString(), version);
            }
            catch (Exception e)
            {
                log.LogException(e, new Dictionary<string, string>
                {
                    {"Duration", string.Format("{0:F2} secs", (DateTime.Now - start).TotalSeconds) }
                });
                // Any other failure without a status becomes ServiceUnavailable.
                return new WebResponse(IfZero(statusCode, HttpStatusCode.ServiceUnavailable), e.ToString(), version);
            }

            return new WebResponse(statusCode, payload, version);
        }

        private static HttpStatusCode IfZero(HttpStatusCode code, HttpStatusCode replace)
        {
            // IfZero(0, RequestTimeout) returns RequestTimeout, while IfZero(OK, RequestTimeout)
            // keeps OK.
            return code == 0 ? replace : code;
        }

        private static string GenerateUriParams(List<UrlParameter> para)
        {
            if (para == null)
                return string.Empty;

            // For parameters ("a", "1", Encode false) and ("b", "x", Encode true), this yields
            // "?a=1&b=" followed by the Base64Url form of "x". A null or empty list gives an empty
            // string.
            var param = para.Select(p => p.Name + "=" + (p.Encode ? Base64UrlEncoder.Encode(p.Value) : p.Value)).ToList();
            if (!param.Any()) 
                return string.Empty;

            return "?" + string.Join("&", param);
        }

        private Uri CreateRouteUri(EldanorRawRequest request)
        {
            // A ResourceUrl that is not a string makes the cast null and takes the relative
            // branch. Any string beginning with "http" in any letter case is used unchanged as an
            // absolute URI.
            var uri = request.ResourceUrl as string;
            if (uri != null && uri.ToLower().StartsWith("http"))
            {
                // Absolute URI requested
                return new Uri(uri);
            }
            else
            {
                // Relative URI
                var url = config.Url;
                url = url.EndsWith("/") ? url : url + "/";

                // For a ResourceUrl value v of type T, the route becomes Url plus "/api/T/" plus
                // the text of v, with exactly one slash after Url.
                url = url + "api/" + request.ResourceUrl.GetType().GetTypeInfo().Name + "/" + request.ResourceUrl;

                // The username is added as a final path segment, Base64Url-encoded so it fits in
                // the URL.
                if (request.IncludeUsername)
                    url = url + "/" + Base64UrlEncoder.Encode(config.Username);

                return new Uri(url);
            }
        }

        public static int GetHeaderVersion(System.Net.Http.Headers.HttpResponseHeaders header)
        {
            IEnumerable < string > values;
            header.TryGetValues("X-ELDANOR-Version", out values);
            int.TryParse(values?.FirstOrDefault(), out int version);
            // A missing or unparsable header leaves version 0 and yields 1. A header value of "3"
            // yields 3, and "-2" yields 1.
            return Math.Max(version, 1);
        }
    }
}
