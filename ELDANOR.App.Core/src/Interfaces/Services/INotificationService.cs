/*
 * Holds one notification item through a getter and a setter, with an event for received
 * notifications.
 */
using System;
using ELDANOR.App.Core.Models;

namespace ELDANOR.App.Core.Interfaces.Services
{
    public interface INotificationService
    {
        event EventHandler NotificationReceived;

        BaseNotificationItem GetNotification();

        void SetNotification(BaseNotificationItem model);
    }
}
