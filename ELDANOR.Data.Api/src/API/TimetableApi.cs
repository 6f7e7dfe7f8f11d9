/*
 * Reads the timetable for a language and saves a comment on a timetable item. Both methods build a
 * RequestBuilder from Routes.Timetable and run it through the inherited ExecuteAndHandleRequest.
 * The language query value is Base64Url-encoded, and the posted item is JSON-serialized before it
 * is encoded.
 */
namespace ELDANOR.Data.Api.API
{

    #region

    using System.Net.Http;
    using System.Threading.Tasks;
    using Config;
    using Interfaces;
    using ELDANOR.Data.Api.Interfaces;
    using Jeffijoe.HttpClientGoodies;
    using Models;
    using Newtonsoft.Json;
    using Resources;

    #endregion

    public class TimetableApi : BaseApi, ITimetableApi
    {

        public TimetableApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<TimetableItem[]> GetTimetable(string language)
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Timetable.GetTimetable)
                .AddQuery(nameof(language), Base64UrlEncoder.Encode(language));

            return await ExecuteAndHandleRequest<TimetableItem[]>(requestBuilder);
        }

        public async Task CreateComment(TimetableItem timetableItem)
        {
            var serializedContent = JsonConvert.SerializeObject(timetableItem);
            var encodedContent    = Base64UrlEncoder.Encode(serializedContent);

            // The whole timetable item is posted, not only its comment, and it goes to the route
            // named UpdateComment.
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(Routes.Timetable.UpdateComment)
                .Content(new StringContent(encodedContent));

            await ExecuteAndHandleRequest(requestBuilder);
        }

    }

}
