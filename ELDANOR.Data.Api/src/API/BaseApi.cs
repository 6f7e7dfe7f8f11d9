using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using Newtonsoft.Json;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Api.Services;

namespace ELDANOR.Data.Api.API
{
    /// <summary>
    /// Sends the API classes' requests to the school's server with the user's token, and turns a
    /// reply that is not a success into an ELDANORException with the code WebService maps it to.
    /// </summary>
    public abstract class BaseApi
    {
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        protected readonly IApiConfig config;
        protected readonly ILogger logger;

        protected BaseApi(IApiConfig config, ILogger logger)
        {
            this.config = config;
            this.logger = logger;
        }

        protected async Task<T> ExecuteAndHandleRequest<T>(RequestBuilder requestBuilder)
        {
            var response = await ExecuteAndHandleRequest(requestBuilder);
            var body = await response.Content.ReadAsStringAsync();
            return string.IsNullOrEmpty(body) ? default(T) : JsonConvert.DeserializeObject<T>(body);
        }

        protected async Task<HttpResponseMessage> ExecuteAndHandleRequest(RequestBuilder requestBuilder)
        {
            var request = requestBuilder.BaseUri(config.BaseUrl).ToHttpRequestMessage();
            if (!string.IsNullOrEmpty(config.Token))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", config.Token);

            HttpResponseMessage response;
            try
            {
                response = await httpClient.SendAsync(request);
            }
            catch (TaskCanceledException e)
            {
                throw new ELDANORException(ELDANORExceptionCode.Timeout, e);
            }
            catch (HttpRequestException e)
            {
                throw new ELDANORException(ELDANORExceptionCode.NoNetworkAvailable, e);
            }

            if (response.IsSuccessStatusCode)
                return response;

            var body = await response.Content.ReadAsStringAsync();
            var code = WebService.WebserviceResult(body, response.StatusCode).StatusCode;
            logger?.LogAnomaly(new Dictionary<string, string>
            {
                { "Url", request.RequestUri.ToString() },
                { "StatusCode", ((int)response.StatusCode).ToString() },
                { "ErrorCode", code.ToString() }
            });
            throw new ELDANORException(code);
        }

        /// <summary>
        /// A POST of the text as Base64URL, the form in which the school's server takes what is
        /// posted; a single string is posted so, not as JSON.
        /// </summary>
        protected static RequestBuilder PostEncoded(string route, string text)
        {
            return new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(route)
                .Content(new StringContent(Base64UrlEncoder.Encode(text)));
        }

        /// <summary>
        /// A POST of the payload's JSON (of its runtime type) as Base64URL.
        /// </summary>
        protected static RequestBuilder PostJson(string route, object payload)
        {
            return PostEncoded(route, JsonConvert.SerializeObject(payload));
        }

        /// <summary>
        /// Returns the copy saved in fileName when there is one, else runs execute and saves its
        /// result there.
        /// </summary>
        protected async Task<T> FetchFromCacheOrExecute<T>(IFileManager fileManager, string fileName, Func<Task<T>> execute)
        {
            var cached = await fileManager.ReadFromFile(fileName);
            if (!string.IsNullOrEmpty(cached))
                return JsonConvert.DeserializeObject<T>(cached);

            var result = await execute();
            await fileManager.SaveFile(result, fileName);
            return result;
        }
    }
}
