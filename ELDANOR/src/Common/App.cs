/*
 * Declares four enums nested in App whose members carry metadata as attributes. Each MenuType
 * member except Feedback has an AllowedLicenseType attribute naming one or more license types.
 * Some members also have an AllowedUserTypes attribute naming Student or Employee. Every member of
 * every enum has a Description attribute with display text. Attributes sit on the enum fields, so
 * code can only read them by reflection on the member, not from the numeric value.
 */
using System.ComponentModel;
using ELDANOR.Licenses;
using ELDANOR.EnumAttributes;

namespace ELDANOR.Common
{
    public class App
    {
        /// <summary>
        /// Values run 0 to 19 with no gaps. They are set explicitly, so reordering members does not
        /// change any stored number, but renumbering one does.
        /// </summary>
        public enum MenuType
        {
            [AllowedLicenseType(LicenseTypes.App_Basic)]
            [Description("News")]
            News = 0,
            [AllowedLicenseType(LicenseTypes.App_Basic)]
            [AllowedUserTypes(UserTypes.Student)]
            [Description("Grades")]
            Grades = 1,
            [AllowedLicenseType(LicenseTypes.App_Basic)]
            [Description("Timetable")]
            Timetable = 2,
            [AllowedLicenseType(LicenseTypes.App_Basic)]
            [Description("Homework")]
            Homework = 3,
            [AllowedLicenseType(LicenseTypes.App_Absence)]
            [AllowedUserTypes(UserTypes.Employee)]
            [Description("Absence Registration")]
            AbsenceRegistration = 4,
            [AllowedLicenseType(LicenseTypes.Student_Card)]
            [AllowedUserTypes(UserTypes.Student)]
            [Description("StudentCard")]
            StudentCard = 5,
            [AllowedLicenseType(LicenseTypes.Student_Card)]
            [AllowedUserTypes(UserTypes.Employee)]
            [Description("EmployeeCard")]
            EmployeeCard = 6,
            /// <summary>
            /// The only member whose AllowedLicenseType lists more than one license type: three are
            /// passed to the one attribute.
            /// </summary>
            [AllowedLicenseType(LicenseTypes.ParkZone, LicenseTypes.APCOA, LicenseTypes.CityParking)]
            [Description("Parking")]
            Parking = 7,
            [AllowedLicenseType(LicenseTypes.UserInfo)]
            [Description("User Information")]
            UserInformation = 8,
            [AllowedLicenseType(LicenseTypes.Absence)]
            [AllowedUserTypes(UserTypes.Student)]
            [Description("Absence User Statistic")]
            AbsenceUserStatistic = 9,
            [AllowedLicenseType(LicenseTypes.Links)]
            [Description("Link Collection")]
            LinkCollection = 10,
            [AllowedLicenseType(LicenseTypes.SMS_Web)]
            [AllowedUserTypes(UserTypes.Employee)]
            [Description("Sms Send")]
            SmsSend = 11,
            [AllowedLicenseType(LicenseTypes.Reset_Password)]
            [Description("Change Password")]
            ChangePassword = 12,
            [AllowedLicenseType(LicenseTypes.Absence)]
            [AllowedUserTypes(UserTypes.Student)]
            [Description("Report Absence")]
            ReportAbsence = 13,
            [AllowedLicenseType(LicenseTypes.App_Basic)]
            [Description("School Information")]
            SchoolInformation = 14,
            [AllowedLicenseType(LicenseTypes.SMS_Alert)]
            [AllowedUserTypes(UserTypes.Employee)]
            [Description("Sms Alert")]
            SmsAlert = 15,
            [AllowedLicenseType(LicenseTypes.Boss)]
            [Description("Lending")]
            Lending = 16,
            [AllowedLicenseType(LicenseTypes.UserInfo)]
            [AllowedUserTypes(UserTypes.Student)]
            [Description("Vouchers")]
            Vouchers = 17,
            [AllowedLicenseType(LicenseTypes.Absence)]
            [AllowedUserTypes(UserTypes.Student)]
            [Description("QR Attendance")]
            QrAttendance = 18,
            /// <summary>
            /// The only MenuType member with no AllowedLicenseType and no AllowedUserTypes
            /// attribute, just a Description.
            /// </summary>
            [Description("Feedback")]
            Feedback = 19
        }

        /// <summary>
        /// Numbered 0 to 3, so default(AbsencePage) is Graphs.
        /// </summary>
        public enum AbsencePage
        {
            [Description("Graphs")]
            Graphs = 0,
            [Description("Occurrences")]
            Occurrences = 1,
            [Description("Courses")]
            Courses = 2,
            [Description("Activities")]
            Activities = 3
        }

        /// <summary>
        /// Default is 0, so an unset field of this type reads as Default.
        /// </summary>
        public enum StudentCardViewType
        {
            [Description("Default")]
            Default = 0,
            [Description("Option 1")]
            Option1 = 1,
            [Description("Option 2")]
            Option2 = 2
        }

        /// <summary>
        /// Numbering starts at 1, so default(GradesViewType), which is 0, matches no named member.
        /// An unassigned value must be checked before it is treated as a view.
        /// </summary>
        public enum GradesViewType
        {
            [Description("Day")]
            Day = 1,
            [Description("Course")]
            Course = 2,
            [Description("Period")]
            Period = 3,
            [Description("Type")]
            Type = 4,
            /// <summary>
            /// The member name is all capitals while its Description is "All". Code that goes by
            /// the name and code that goes by the Description see different text.
            /// </summary>
            [Description("All")]
            ALL = 5,
            [Description("Tab view")]
            TabView = 6
        }
    }
}
