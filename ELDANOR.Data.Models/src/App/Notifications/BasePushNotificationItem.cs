/*
 * Abstract push notification whose Title and Message start empty; each subclass fixes the Type it
 * reports by overriding the abstract property.
 */
using System;

namespace ELDANOR.Data.Models.App.Notifications
{
    public abstract class BasePushNotificationItem
    {
        public string Title { get; set; } = string.Empty;
        public string Message { get; set; } = "";
        public abstract Common.NotificationType Type { get; }
        
        public override int GetHashCode()
        {
            return -1;
        }
    }
}
