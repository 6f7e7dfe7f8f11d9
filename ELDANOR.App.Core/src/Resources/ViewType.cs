/*
 * Screens reachable in the app, each pinned to an explicit number from 0 to 18; if these numbers
 * are stored or exchanged, keep them unchanged and append new screens at the end.
 */
namespace ELDANOR.App.Core.Resources
{
    public enum ViewType
    {
        News = 0,
        Grades = 1,
        Timetable = 2,
        Homework = 3,
        AbsenceRegistration = 4,
        AbsenceStatistic = 5,
        StudentId = 6,
        EmployeeId = 7,
        Parking = 8,
        Parkzone = 9,
        Apcoa = 10,
        UserInfo = 11,
        Links = 12,
        Feedback = 13,
        LogOut = 14,
        PasswordReset = 15,
        CallInSick = 16,
        SchoolInformation = 17,
        Settings = 18,
    }
}
