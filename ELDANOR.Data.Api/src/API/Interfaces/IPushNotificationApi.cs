using System.Threading.Tasks;
using ELDANOR.Data.Models.Settings;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Subscriptions use one command type for both reading and writing. Registering and
    /// deregistering take the same device info command.
    /// </summary>
    public interface IPushNotificationApi
    {
        /// <summary>Updates the push token stored against the user.</summary>
        Task UpdatePushToken(string pushToken);

        /// <summary>Updates the users subscription settings.</summary>
        Task UpdateSubscriptions(UpdateSubscriptionCommand command);

        /// <summary>Gets the user subscription settings.</summary>
        Task<UpdateSubscriptionCommand> GetSubscriptions();

        /// <summary>Registers the push token.</summary>
        Task RegisterPush(DevicePushInfoCommand command);

        /// <summary>DeRegisters the push token.</summary>
        Task DeRegisterPush(DevicePushInfoCommand command);
    }
}
