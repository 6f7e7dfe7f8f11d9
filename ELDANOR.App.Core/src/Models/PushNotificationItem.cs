using ELDANOR.Data.Models.App.Notifications;

namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// A push notification the user tapped; its Type tells which concrete notification it holds.
    /// </summary>
    public class PushNotificationItem : BaseNotificationItem
    {
        public BasePushNotificationItem PushNotification { get; set; }
    }
}
