
/*
 * Reads active alert log items and alert settings, and sends an alert, over HTTP. Each method
 * builds a RequestBuilder with an HTTP method and a route from Routes.SmsAlert, then passes it to
 * the inherited ExecuteAndHandleRequest. The two reads use its typed form, and the send uses its
 * untyped form.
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
    using Models.Sms.Alert;
    using Newtonsoft.Json;
    using Resources;

    #endregion

    public class SmsAlertApi : BaseApi, ISmsAlertApi
    {

        public SmsAlertApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<SmsAlertLogItem[]> GetActiveAlerts()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.SmsAlert.GetActiveAlerts);

            return await ExecuteAndHandleRequest<SmsAlertLogItem[]>(requestBuilder);
        }

        public async Task<SmsAlertSettings> GetSmsAlertSettings()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.SmsAlert.GetSmsAlertSettings);

            return await ExecuteAndHandleRequest<SmsAlertSettings>(requestBuilder);
        }

        public async Task SendSmsAlert(SmsAlertTemplateItem alert)
        {
            // The alert is serialized to Newtonsoft JSON text and then Base64Url-encoded, so the
            // POST body is one encoded string rather than raw JSON. For example, an object becomes
            // its JSON text, and that text becomes its Base64Url form.
            var serializedContent = JsonConvert.SerializeObject(alert);
            var encodedContent    = Base64UrlEncoder.Encode(serializedContent);

            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(Routes.SmsAlert.SendSmsAlert)
                .Content(new StringContent(encodedContent));

            await ExecuteAndHandleRequest(requestBuilder);
        }

    }

}
