/*
 * Sends the user's push settings to the school's server: the device token, the subscription
 * choices and the device's registration each go through BaseApi, which adds the user's bearer
 * token and turns a failed reply into an ELDANORException, so no method here returns an error
 * value.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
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
            await ExecuteAndHandleRequest(PostEncoded(Routes.PushNotification.UpdatePushToken, pushToken));
        }

        public async Task UpdateSubscriptions(UpdateSubscriptionCommand command)
        {
            // The command's JSON, of its runtime type, is posted as Base64URL text.
            await ExecuteAndHandleRequest(PostJson(Routes.PushNotification.UpdateSubscription, command));
        }

        public async Task<UpdateSubscriptionCommand> GetSubscriptions()
        {
            // An empty reply gives null, which the app reads as "never subscribed".
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.PushNotification.GetSubscription);

            // A reply that is not a success throws before anything is read, so null comes only
            // from a successful empty body.
            return await ExecuteAndHandleRequest<UpdateSubscriptionCommand>(requestBuilder);
        }

        public async Task RegisterPush(DevicePushInfoCommand command)
        {
            // RegisterPush and DeRegisterPush post the same command type; only the route tells the
            // server which to do.
            await ExecuteAndHandleRequest(PostJson(Routes.PushNotification.RegisterPush, command));
        }

        public async Task DeRegisterPush(DevicePushInfoCommand command)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.PushNotification.DeRegisterPush, command));
        }
    }
}
