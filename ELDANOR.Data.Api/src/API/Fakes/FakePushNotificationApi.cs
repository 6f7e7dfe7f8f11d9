using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models.Settings;

namespace ELDANOR.Data.Api.API.Fakes
{
    /// <summary>
    /// Every call completes at once; nothing is registered or stored.
    /// </summary>
    public class FakePushNotificationApi : IPushNotificationApi
    {
        /// <summary>
        /// The bool inside is never seen by callers typed to Task; only the completed state
        /// matters.
        /// </summary>
        public Task DeRegisterPush(DevicePushInfoCommand command)
        {
            return Task.FromResult(true);
        }

        public Task GetSubscriptions()
        {
            return Task.CompletedTask;
        }

        public Task RegisterPush(DevicePushInfoCommand command)
        {
            return Task.FromResult(true);
        }

        public Task UpdatePushToken(string pushToken)
        {
            return Task.CompletedTask;
        }

        public Task UpdateSubscriptions(UpdateSubscriptionCommand command)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Callers going through IPushNotificationApi reach this method and get null, not an empty
        /// command, so they must handle null.
        /// </summary>
        Task<UpdateSubscriptionCommand> IPushNotificationApi.GetSubscriptions()
        {
            return Task.FromResult<UpdateSubscriptionCommand>(null);
        }
    }
}
