/*
 * Builds the relative URL strings for every backend feature, grouped into nested static classes.
 * Each route is a getter that joins its group's BaseUrl with an action segment when it is read, so
 * the result always reflects the current BaseUrl. BaseUrl values are public mutable static fields
 * rather than constants, so assigning one at runtime redirects every route in that group that is
 * built on it. Each group spells out its own "api/..." prefix literally instead of building it
 * from ApiRoot.
 */
namespace ELDANOR.Data.Api.API
{
    public static class Routes
    {
        /// <summary>
        /// A constant holding the shared path prefix; the BaseUrl strings below repeat it as text
        /// rather than reading this value.
        /// </summary>
        public const string ApiRoot = "api";

        public static class Login
        {
            /// <summary>
            /// A getter that reads BaseUrl even though the field is declared below it; static field
            /// initializers run before the first member access, so the string is
            /// "api/Login/Authenticate".
            /// </summary>
            public static string Authenticate { get { return BaseUrl + "/Authenticate"; } }

            public static string DeleteToken { get { return BaseUrl + "/DeleteToken"; } }

            public static string GetPublicSettings { get { return BaseUrl + "/GetPublicSettings"; } }

            /// <summary>
            /// The property name and the path differ: this resolves to "api/Login/GetSettings".
            /// </summary>
            public static string GetAppSettings { get { return BaseUrl + "/GetSettings"; } }

            public static string BaseUrl = "api/Login";
        }

        public static class UserInfo
        {
            /// <summary>
            /// The "{username}" token stays in the string; callers must fill it in, as UserInfoApi
            /// does with an URI segment named "username".
            /// </summary>
            public static string GetUserInfo { get { return BaseUrl + "/GetUserInfo/{username}"; } }

            public static string GetUserCourses { get { return BaseUrl + "/GetUserCourses"; } }

            public static string GetUserInfoSettings { get { return BaseUrl + "/GetUserInfoSettings"; } }

            public static string UpdateUserInfo { get { return BaseUrl + "/UpdateUserInfo"; } }

            public static string UpdateUserImage { get { return BaseUrl + "/UpdateUserImage"; } }

            /// <summary>
            /// The property name and path differ: this yields "api/UserInfo/DeletePendingImage".
            /// </summary>
            public static string DeleteUserPending { get { return BaseUrl + "/DeletePendingImage"; } }

            public static string BaseUrl = "api/UserInfo";
        }

        public static class PushNotification
        {
            /// <summary>
            /// Of this group's routes, only this one uses BaseUrl; the others below are fixed full
            /// paths under other controllers and ignore any change to BaseUrl.
            /// </summary>
            public static string UpdatePushToken { get { return BaseUrl + "/UpdatePushToken"; } }

            /// <summary>
            /// Points at the Settings controller, giving "api/Settings/UpdateSubscriptions" with a
            /// plural segment.
            /// </summary>
            public static string UpdateSubscription { get { return "api/Settings/UpdateSubscriptions"; } }

            public static string GetSubscription { get { return "api/Settings/GetSubscriptions"; } }

            /// <summary>
            /// Goes to the Push controller rather than api/PushNotification.
            /// </summary>
            public static string DeRegisterPush { get { return "api/Push/DeRegisterPush"; } }

            public static string RegisterPush { get { return "api/Push/RegisterPush"; } }


            public static string BaseUrl = "api/PushNotification";
        }

        public static class Links
        {
            /// <summary>
            /// The path segment differs from the property name: "api/Links/GetLinkCollection".
            /// </summary>
            public static string GetLinks { get { return BaseUrl + "/GetLinkCollection"; } }

            public static string BaseUrl = "api/Links";
        }

        public static class Absence
        {
            public static string GetAbsenceSettings { get { return BaseUrl + "/GetAbsenceSettings"; } }

            public static string GetAbsenceTimetable { get { return BaseUrl + "/GetAbsenceTimetable"; } }

            public static string GetAbsenceUsersForTimetableId { get { return BaseUrl + "/GetAbsenceUsersForTimetableId"; } }

            public static string UpdateUsersAbsence { get { return BaseUrl + "/UpdateUsersAbsence"; } }

            public static string GetUserAbsence { get { return BaseUrl + "/GetUserAbsence"; } }

            public static string CreateAbsenceReason { get { return BaseUrl + "/CreateAbsenceReason"; } }

            public static string SetVerified { get { return BaseUrl + "/SetVerified"; } }

            public static string CreateNote { get { return BaseUrl + "/CreateNote"; } }

            /// <summary>
            /// For example, this reads as BaseUrl plus the segment,
            /// "api/Absence/StudentCallInSick".
            /// </summary>
            public static string StudentCallInSick { get { return BaseUrl + "/StudentCallInSick"; } }

            public static string CheckInQr { get { return BaseUrl + "/CheckInQr"; } }

            public static string CheckInManual { get { return BaseUrl + "/CheckInManual"; } }

            public static string CheckOut { get { return BaseUrl + "/CheckOut"; } }

            public static string GetMyLessonsToday { get { return BaseUrl + "/GetMyLessonsToday"; } }

            public static string GetLesson { get { return BaseUrl + "/GetLesson"; } }

            public static string CheckStudentInOut { get { return BaseUrl + "/CheckStudentInOut"; } }

            public static string UpdateCardRegistration { get { return BaseUrl + "/UpdateCardRegistration"; } }

            /// <summary>
            /// A separate endpoint from CreateNote above; the two paths are
            /// "api/Absence/CreateNewNote" and "api/Absence/CreateNote".
            /// </summary>
            public static string CreateNewNote { get { return BaseUrl + "/CreateNewNote"; } }
            public static string BaseUrl = "api/Absence";
        }

        public static class Grades
        {
            public static string GetGradesSettings { get { return BaseUrl + "/GetGradesSettings"; } }
            public static string GetGrades { get { return BaseUrl + "/GetGrades"; } }
            public static string BaseUrl = "api/Grades";
        }

        public static class Homework
        {
            public static string GetHomework { get { return BaseUrl + "/GetHomework"; } }
            public static string UpdateHomework { get { return BaseUrl + "/UpdateHomework"; } }

            public static string BaseUrl = "api/Homework";
        }

        public static class News
        {
            public static string GetNewsFeed { get { return BaseUrl + "/GetNewsFeed"; } }
            public static string GetNewsEntity { get { return BaseUrl + "/GetNewsEntity"; } }
            public static string GetNewsSettings { get { return BaseUrl + "/GetNewsSettings"; } }
            public static string BaseUrl = "api/News";
        }

        /// <summary>
        /// Shares the base "api/Parking" with NewParking, so both groups address the same
        /// controller path.
        /// </summary>
        public static class OldParking {
            public static string GetUserSettings { get { return BaseUrl + "/GetUserSettings"; } }

            /// <summary>
            /// Resolves to "api/Parking/GetParkingPlaces", the same string as
            /// NewParking.GetParkingPlaces.
            /// </summary>
            public static string GetParkingPlaces { get { return BaseUrl + "/GetParkingPlaces"; } }

            public static string CreateParkingRegistration { get { return BaseUrl + "/CreateParkingRegistration"; } }

            public static string UpdateParkingRegistration { get { return BaseUrl + "/UpdateParkingRegistration"; } }
            public static string GetParkingRegistrations { get { return BaseUrl + "/GetParkingRegistrations"; } }

            public static string DeleteParkingRegistration { get { return BaseUrl + "/DeleteParkingRegistration"; } }

            public static string CreateApcoaPermit { get { return BaseUrl + "/CreateApcoaPermit"; } }

            public static string CreateParkzonePermit { get { return BaseUrl + "/CreateParkzonePermit"; } }

            public static string BaseUrl = "api/Parking";
        }
        
        /// <summary>
        /// Its BaseUrl is a separate field from OldParking's, so changing one group's base leaves
        /// the other's routes unchanged even though they start out equal.
        /// </summary>
        public static class NewParking {
            public static string GetParkingPlaces { get { return BaseUrl + "/GetParkingPlaces"; } }
            
            public static string GetParkingPlates { get { return BaseUrl + "/GetParkingPlates"; } }
            
            public static string CreateRegistration { get { return BaseUrl + "/CreateRegistration"; } }

            public static string UpdateRegistration { get { return BaseUrl + "/UpdateRegistration"; } }

            public static string DeleteRegistration { get { return BaseUrl + "/DeleteRegistration"; } }

            public static string BaseUrl = "api/Parking";
            
        }

        public static class Password
        {
            /// <summary>
            /// The path segment is "GetChangePasswordSettings", not the property name.
            /// </summary>
            public static string GetPasswordSettings { get { return BaseUrl + "/GetChangePasswordSettings"; } }

            public static string ChangePassword { get { return BaseUrl + "/ChangePassword"; } }

            public static string BaseUrl = "api/Password";
        }

        public static class Timetable
        {
            public static string GetTimetable { get { return BaseUrl + "/GetTimetable"; } }
            /// <summary>
            /// Built like the other routes: "api/Timetable/UpdateComment".
            /// </summary>
            public static string UpdateComment { get { return BaseUrl + "/UpdateComment"; } }

            public static string BaseUrl = "api/Timetable";
        }

        public static class MemberCard
        {
            public static string GetStudentCard { get { return BaseUrl + "/GetStudentCard"; } }
            public static string GetEmployeeCard { get { return BaseUrl + "/GetEmployeeCard"; } }


            public static string BaseUrl = "api/MemberCard";
        }

        public static class SchoolInformation
        {
            public static string GetSchoolInformation { get { return BaseUrl + "/GetSchoolInformation"; } }

            public static string BaseUrl = "api/SchoolInformation";
        }

        public static class Lending
        {
            public static string GetLending { get { return BaseUrl + "/GetLending"; } }

            public static string BaseUrl = "api/Lending";
        }

        /// <summary>
        /// Routes here read as "api/Sms/SendSms" and so on; SmsAlert below has its own separate
        /// base "api/SmsAlert".
        /// </summary>
        public static class Sms
        {
            public static string SendSms { get { return BaseUrl + "/SendSms"; } }

            public static string GetSmsTemplates { get { return BaseUrl + "/GetSmsTemplates"; } }

            public static string GetUsersByActivities { get { return BaseUrl + "/GetUsersByActivities"; } }

            public static string GetSmsLog { get { return BaseUrl + "/GetSmsLog"; } }

            public static string BaseUrl = "api/Sms";
        }

        public static class SmsAlert
        {
            public static string GetActiveAlerts { get { return BaseUrl + "/GetActiveAlerts"; } }

            public static string GetSmsAlertSettings { get { return BaseUrl + "/GetSmsAlertSettings"; } }

            public static string SendSmsAlert { get { return BaseUrl + "/SendSmsAlert"; } }

            public static string BaseUrl = "api/SmsAlert";
        }

        public static class Vouchers
        {
            /// <summary>
            /// Gives "api/Vouchers/GetVouchers".
            /// </summary>
            public static string GetVouchers { get { return BaseUrl + "/GetVouchers"; } }

            public static string BaseUrl = "api/Vouchers";
        }
    }
}
