using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using Newtonsoft.Json;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models.Settings;

namespace ELDANOR.Data.Api.API
{
    public class PushNotificationApi : BaseApi, IPushNotificationApi
    {
        public PushNotificationApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task UpdatePushToken(string pushToken)
        {
            // The token is posted as the Base64URL text of the token itself, not of its JSON, as
            // WebService posted it.
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(Routes.PushNotification.UpdatePushToken)
                .Content(new StringContent(Base64UrlEncoder.Encode(pushToken)));

            await ExecuteAndHandleRequest(requestBuilder);
        }

        public async Task UpdateSubscriptions(UpdateSubscriptionCommand command)
        {
            var serializedContent = JsonConvert.SerializeObject(command);
            var encodedContent    = Base64UrlEncoder.Encode(serializedContent);

            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(Routes.PushNotification.UpdateSubscription)
                .Content(new StringContent(encodedContent));

            await ExecuteAndHandleRequest(requestBuilder);
        }

        public async Task<UpdateSubscriptionCommand> GetSubscriptions()
        {
            // An empty reply gives null, which the app reads as "never subscribed".
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.PushNotification.GetSubscription);

            return await ExecuteAndHandleRequest<UpdateSubscriptionCommand>(requestBuilder);
        }

        public async Task RegisterPush(DevicePushInfoCommand command)
        {
            var serializedContent = JsonConvert.SerializeObject(command);
            var encodedContent    = Base64UrlEncoder.Encode(serializedContent);

            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(Routes.PushNotification.RegisterPush)
                .Content(new StringContent(encodedContent));

            await ExecuteAndHandleRequest(requestBuilder);
        }

        public async Task DeRegisterPush(DevicePushInfoCommand command)
        {
            var serializedContent = JsonConvert.SerializeObject(command);
            var encodedContent    = Base64UrlEncoder.Encode(serializedContent);

            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(Routes.PushNotification.DeRegisterPush)
                .Content(new StringContent(encodedContent));

            await ExecuteAndHandleRequest(requestBuilder);
        }
    }
}
