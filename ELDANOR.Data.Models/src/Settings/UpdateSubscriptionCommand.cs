/*
 * Command updating one device's push subscriptions: news, grades, timetable changes, and a
 * timetable reminder with its hour count.
 */
namespace ELDANOR.Data.Models.Settings
{
    public class UpdateSubscriptionCommand
    {
        public string DeviceId { get; set; }
        public bool News { get; set; }
        public bool Grades { get; set; }
        public bool TimeTableChanged { get; set; }
        public bool TimeTableReminder { get; set; }
        public int TimeTableReminderHours { get; set; }
    }
}
