/*
 * Holds constant file names ending in .JSON. Data files are at the top level and settings files
 * are in the nested Settings class. Because these are const, their values are copied into each
 * compiled caller, so a change takes effect only after those callers are rebuilt.
 */
namespace ELDANOR.Data.Api
{
    public static class FilePaths
    {
        public const string FileNameLogin = "Login.JSON";
        public const string FileNameNews = "News.JSON";
        public const string FileNameGrades = "Grades.JSON";
        public const string FileNameHomework = "Homework.JSON";
        public const string FileNameUserinfo = "Userinfo.JSON";
        public const string FileNameYourAbsence = "YourAbsence.JSON";
        /// <summary>
        /// This is a separate name from FileNameYourAbsence, so both files can exist side by side.
        /// </summary>
        public const string FileNameYourAbsenceV2 = "YourAbsenceV2.JSON";
        public const string FileNameStudentId = "StudentId.JSON";
        public const string FileNameLinkCollection = "LinkCollection.JSON";
        public const string FileNameParking = "ParkingPermits.JSON";
        /// <summary>
        /// The Obsolete attribute has no error flag, so any use still compiles and only produces a
        /// warning.
        /// </summary>
        [System.Obsolete("Replaced by 'FileNameMenu' because of transition to ELDANOR.Common.App.MenuType")]
        public const string FileNameMenuOrder = "MenuOrder.JSON";
        /// <summary>
        /// This is distinct from Settings.Menu below, which resolves to a different file name.
        /// </summary>
        public const string FileNameMenu = "Menu.JSON";

        public static class Settings
        {
            /// <summary>
            /// Only some settings names use the Settings_ prefix, so a settings file name cannot be
            /// derived from a pattern and must be taken from these constants.
            /// </summary>
            public const string Absence = "AbsenceSettings.JSON";
            public const string Grades = "Settings_Grades.JSON";
            public const string Menu = "Settings_Menu.JSON";
            public const string App = "Settings_App.JSON";
            public const string News = "Settings_News.JSON";
            public const string Parking = "Settings_Parking.JSON";
            public const string Apcoa = "Settings_Apcoa.JSON";
            public const string Parkzone = "Settings_Parkzone.JSON";
            public const string Password = "Settings_Password.JSON";
            public const string Timetable = "Settings_Timetable.JSON";
            public const string UserInfo = "UserinfoSettings.JSON";
            public const string GlobalConfig = "GlobalConfig.JSON";
            public const string PublicSettings = "PublicSettings.JSON";
        }
    }
}
