/*
 * Push notification fixed to NotificationType.Alert, carrying only the inherited title and
 * message.
 */
using ELDANOR.Common;

namespace ELDANOR.Data.Models.App.Notifications
{
    public class AlertPushNotification : BasePushNotificationItem
    {
        public override NotificationType Type => NotificationType.Alert;
    }
}
