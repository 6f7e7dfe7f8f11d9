/*
 * Retrieves news data over HTTP by building GET requests and passing them to the base class's
 * shared execute-and-handle helper, which returns the deserialized result. The feed and
 * single-item calls always issue a request. Settings instead go through the base class's
 * cache-or-execute helper, together with the injected file manager and a file name.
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
    public class NewsApi : BaseApi, INewsApi
    {

        /// <summary>
        /// Used only by GetNewsSettings, which hands it to the base cache helper.
        /// </summary>
        private readonly IFileManager fileManager;

        public NewsApi(IApiConfig config, ILogger logger, IFileManager fileManager)
             : base(config, logger)
        {
            this.fileManager = fileManager;
        }

        public async Task<NewsItem[]> GetNewsFeed()
        {
            RequestBuilder requestBuilder = new RequestBuilder()
                   .Method(HttpMethod.Get)
                   .ResourceUri(Routes.News.GetNewsFeed);

            return await ExecuteAndHandleRequest<NewsItem[]>(requestBuilder);
        }

        public async Task<NewsItem> GetNewsEntity(int newsId)
        {
            // The id goes into the query string, so newsId 42 produces the settings-free route
            // followed by "?newsId=42".
            RequestBuilder requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri($"{Routes.News.GetNewsEntity}?newsId={newsId}");

            return await ExecuteAndHandleRequest<NewsItem>(requestBuilder);
        }

        public async Task<NewsSettings> GetNewsSettings()
        {
            // The request is wrapped in a delegate, so it runs only if the base helper invokes it.
            return await FetchFromCacheOrExecute<NewsSettings>(fileManager, "Settings_News.JSON", async () =>
            {
                RequestBuilder requestBuilder = new RequestBuilder()
                    .Method(HttpMethod.Get)
                    .ResourceUri(Routes.News.GetNewsSettings);

                return await ExecuteAndHandleRequest<NewsSettings>(requestBuilder);
            });
        }
    }
}
