/*
 * Defines a push notification item whose type is always grades.
 */
using System;
using ELDANOR.Common;

namespace ELDANOR.Data.Models.App.Notifications
{
    public class GradesPushNotification : BasePushNotificationItem
    {
        /// <summary>
        /// Expression-bodied override, so the type cannot be set.
        /// </summary>
        public override NotificationType Type => NotificationType.Grades;
    }
}
