/*
 * Holds the latest notification and raises NotificationReceived when a non-null one is set.
 * Setting null clears it without raising the event.
 */
using System;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;

namespace ELDANOR.App.Core.Services
{
    public class NotificationService : INotificationService
    {
        private BaseNotificationItem notification;

        public event EventHandler NotificationReceived;

        public BaseNotificationItem GetNotification() => notification;

        public void SetNotification(BaseNotificationItem model)
        {
            notification = model;

            if (notification != null)
            {
                NotificationReceived?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
