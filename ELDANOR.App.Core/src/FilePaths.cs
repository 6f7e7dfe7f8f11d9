/*
 * Holds the JSON file names as compile-time constants in three groups: top-level data files,
 * per-feature settings files in the nested Settings class, and the single global configuration
 * file in Statics.
 */
namespace ELDANOR.App.Core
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
        /// YourAbsence and YourAbsenceV2 are two separate file names, so both files can exist side
        /// by side.
        /// </summary>
        public const string FileNameYourAbsenceV2 = "YourAbsenceV2.JSON";
        public const string FileNameStudentId = "StudentId.JSON";
        public const string FileNameLinkCollection = "LinkCollection.JSON";
        public const string FileNameMenu = "Menu.JSON";

        public static class Settings
        {
            /// <summary>
            /// Settings names follow two patterns: most use a Settings_ prefix, while Absence and
            /// UserInfo end in Settings. Each value is a C# const, which is inlined into the code
            /// that references it, so assemblies using an edited name must be rebuilt.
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
        }

        public static class Statics
        {
            public const string GlobalConfig = "GlobalConfig.JSON";
        }
    }
}
