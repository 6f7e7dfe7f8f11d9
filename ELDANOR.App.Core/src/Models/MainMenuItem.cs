/*
 * Defines the main menu entries as an enum marked obsolete, so each use draws a compiler warning
 * naming its replacement.
 */
using System;

namespace ELDANOR.App.Core.Models
{
    [Obsolete("Replaced by 'ELDANOR.Common.App.MenuType'")]
    public enum MainMenuItem
    {
        /// <summary>
        /// Values count up from zero in declaration order, so News is 0 and LogOut is 17;
        /// reordering changes their numbers.
        /// </summary>
        News,
        Grades,
        TimeTable,
        Homework,
        Absence,
        StudentCard,
        EmployeeCard,
        Parking,
        UserInfo,
        AbsenceUserStatistic,
        Links,
        Sms,
        SmsAlert,
        Password,
        CallInSick,
        SchoolInformation,
        Settings,
        LogOut
    }
}
