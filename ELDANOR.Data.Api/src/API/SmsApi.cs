/*
 * Sends SMS text messages and reads templates, users matched by activity, and the message log.
 * Every request is a RequestBuilder with a route from Routes.Sms, run by the inherited
 * ExecuteAndHandleRequest. The send item, the language and the activity list are JSON-serialized
 * where needed and Base64Url-encoded before they go into the body or the query string.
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
    using Models.Sms;
    using Newtonsoft.Json;
    using Resources;

    #endregion

    public class SmsApi : BaseApi, ISmsApi
    {

        public SmsApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task SendSmsTextMessage(SmsSendItem item, string language)
        {
            var serializedContent = JsonConvert.SerializeObject(item);
            var encodedContent    = Base64UrlEncoder.Encode(serializedContent);

            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(Routes.Sms.SendSms)
                .Content(new StringContent(encodedContent))
                .AddQuery(nameof(language), Base64UrlEncoder.Encode(language));

            await ExecuteAndHandleRequest(requestBuilder);
        }

        public async Task<SmsTemplateItem[]> GetSmsTemplates()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Sms.GetSmsTemplates);

            return await ExecuteAndHandleRequest<SmsTemplateItem[]>(requestBuilder);
        }

        public async Task<SmsUserItem[]> GetUsersByActivities(string[] activities)
        {
            // The activity array goes with a GET request, so it travels in the query string as
            // encoded JSON instead of in a body. For example, ["a","b"] is sent as the Base64Url
            // form of that JSON text under the key "activities".
            var serializedContent = JsonConvert.SerializeObject(activities);
            var encodedContent    = Base64UrlEncoder.Encode(serializedContent);

            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Sms.GetUsersByActivities)
                .AddQuery(nameof(activities), encodedContent);

            return await ExecuteAndHandleRequest<SmsUserItem[]>(requestBuilder);
        }

        public async Task<SmsLogItem[]> GetSmsLog()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Sms.GetSmsLog);

            return await ExecuteAndHandleRequest<SmsLogItem[]>(requestBuilder);
        }

    }

}
