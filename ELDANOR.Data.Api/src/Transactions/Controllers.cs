/*
 * Groups operation names into one nested enum per area, such as absence, parking or SMS;
 * Controllers itself holds nothing but these types. Each member gets an implicit integer starting
 * at zero in declaration order, so inserting or reordering members shifts the numbers of those
 * after it. Names can repeat across enums, as UpdateComment does, without clashing, because each
 * enum is its own type.
 */
namespace ELDANOR.Data.Api.Transactions
{
    #region [ Controllers ]

    public class Controllers
    {
        public enum About
        {
            GetEldanorVersion
        }

        public enum Absence
        {
            /// <summary>
            /// Values count from 0 here, so GetAbsenceSettings is 0 and CreateNote, the ninth
            /// member, is 8.
            /// </summary>
            GetAbsenceSettings,
            GetAbsenceTimetable,
            GetAbsenceUsersForTimetableId,
            UpdateUsersAbsence,
            GetUserAbsence,
            CreateAbsenceReason,
            SetVerified,
            StudentCallInSick,
            CreateNote
        }

        public enum Grades
        {
            GetGradesSettings,
            GetGrades
        }

        public enum Homework
        {
            GetHomework,
            UpdateHomework,
            /// <summary>
            /// Referred to as Controllers.Homework.UpdateComment; Timetable has its own member of
            /// the same name, which belongs to a separate type.
            /// </summary>
            UpdateComment
        }

        public enum Lending
        {
            GetLending
        }

        public enum Login
        {
            GetLogin,
            DeleteToken,
            GetAppLicenses,
            GetAppMenuSettings,
            GetSettings,
            GetAppTokens,
            DeleteDevice,
            GetPublicSettings
        }

        public enum MemberCard
        {
            GetStudentCard,
            GetEmployeeCard
        }

        public enum News
        {
            GetNewsFeed,
            GetNewsSettings,
            GetNewsEntity
        }

        public enum Parking
        {
            GetUserSettings,
            GetParkingPlaces,
            CreateParkingRegistration,
            UpdateParkingRegistration,
            GetParkingRegistrations,
            DeleteParkingRegistration,
            /// <summary>
            /// From here the Apcoa and then Parkzone members follow the same Settings, Get, Create,
            /// Delete, Update order; GetApcoaSettings has the value 6.
            /// </summary>
            GetApcoaSettings,
            GetApcoaPermits,
            CreateApcoaPermit,
            DeleteApcoaPermit,
            UpdateApcoaPermit,
            GetParkzoneSettings,
            GetParkzonePermits,
            CreateParkzonePermit,
            DeleteParkzonePermit,
            UpdateParkzonePermit
        }

        public enum Password
        {
            ChangePassword,
            GetChangePasswordSettings
        }

        public enum PushNotification
        {
            UpdatePushToken,
            SendTestPushNotification
        }

        public enum Links
        {
            GetLinkCollection
        }

        public enum SchoolInformation
        {
            GetSchoolInformation
        }

        public enum Settings
        {
            UpdateSubscriptions
        }

        public enum Sms
        {
            GetUsersByActivities,
            SendSms,
            GetSmsTemplates,
            GetSmsLog
        }

        public enum SmsAlert
        {
            GetActiveAlerts,
            GetSmsAlertSettings,
            SendSmsAlert
        }

        public enum Timetable
        {
            GetTimetableSettings,
            GetTimetable,
            UpdateComment
        }

        public enum Userinfo
        {
            GetUserinfo,
            GetUserinfoSettings,
            GetUserCourses,
            UpdateUserInfo,
            UpdateUserImage
        }

        /// <summary>
        /// Vouchers, like About, Lending, Links, SchoolInformation and Settings, has a single
        /// member, whose value is 0.
        /// </summary>
        public enum Vouchers
        {
            GetVouchers
        }
    }

    #endregion [ Controllers ]
}
