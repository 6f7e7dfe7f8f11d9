/*
 * News push notification: Type is fixed to NotificationType.News, and NewsId names the related
 * news item.
 */
using System;
using ELDANOR.Common;

namespace ELDANOR.Data.Models.App.Notifications
{
    public class NewsPushNotification : BasePushNotificationItem
    {
        public int NewsId { get; set; }

        public override NotificationType Type => NotificationType.News;
    }
}
