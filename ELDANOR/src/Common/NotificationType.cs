/*
 * Notification kinds numbered 0 to 6; Unknown, at 0, is the default.
 */
namespace ELDANOR.Common
{
    public enum NotificationType
    {
        Unknown = 0,
        News = 1,
        Timetable = 2,
        TimetableChanged = 3,
        Grades = 4,
        Alert = 5,
        PasswordExpired = 6
    } 

}
