/*
 * Reads the user's homework lessons and posts an updated lesson back to the school's server. Both
 * calls run through BaseApi, so failures surface as ELDANORException.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API
{
    public class HomeworkApi : BaseApi, IHomeworkApi
    {
        public HomeworkApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        /// <summary>
        /// The language goes Base64URL-encoded in the query. Nothing is cached, and an empty reply
        /// body gives null.
        /// </summary>
        public async Task<TimetableItem[]> GetHomework(string language)
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Homework.GetHomework)
                .AddQuery(nameof(language), Base64UrlEncoder.Encode(language));

            return await ExecuteAndHandleRequest<TimetableItem[]>(requestBuilder);
        }

        public async Task UpdateHomework(TimetableItem timetableItem)
        {
            // The whole timetable item is posted, as TimetableApi.CreateComment does, as the
            // Base64URL text of its JSON.
            await ExecuteAndHandleRequest(PostJson(Routes.Homework.UpdateHomework, timetableItem));
        }
    }
}
