/*
 * Plain data shapes exchanged with the app. A login result pairs a token with AppSettings, which
 * gathers menu order, licenses, version strings, absence settings, user variables and push
 * connection settings. PublicSettings carries the forced language, translations, theme and login
 * source. Further types count device tokens per platform, and AppTokenForPushNotification pairs
 * token items, each with its own subscription flags, with PushNotificationSettings. There is no
 * logic beyond property initializers, so nothing here validates or fills fields.
 */
using System;
using System.Collections.Generic;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.Localization;
using Q = ELDANOR.Common;

namespace ELDANOR.Data.Models.App
{
    /// <summary>
    /// Both colors are free-form strings; no format is checked here.
    /// </summary>
    public class AppTheme
    {
        public string ColorPrimary { get; set; }
        public string ColorSecondary { get; set; }
    }

    public class AppLoginItem
    {
        public string Token { get; set; }
        public AppSettings AppSettings { get; set; }
    }

    /// <summary>
    /// News, Grades, Timetable, Homework and YourInfo start as true and every other flag starts as
    /// false, so a new instance enables exactly those five entries.
    /// </summary>
    public class AppMenuSettings
    {
        public bool News { get; set; } = true;
        public bool Grades { get; set; } = true;
        public bool Timetable { get; set; } = true;
        public bool StudentId { get; set; }
        public bool AbsenceRegistration { get; set; }
        public bool YourAbsence { get; set; }
        public bool Homework { get; set; } = true;
        public bool YourInfo { get; set; } = true;
        public bool Parking { get; set; }
        public bool LinkCollection { get; set; }
        public bool Feedback { get; set; }
        public bool ResetPassword { get; set; }
        public bool EmployeeId { get; set; }
        public bool StudentCallInSick { get; set; }
        public bool SchoolInformation { get; set; }
        public bool SMSSend { get; set; }
    }

    /// <summary>
    /// Members marked Obsolete are still ordinary read/write properties. The attribute only raises
    /// compiler warnings where they are used, so they stay part of the object's shape.
    /// </summary>
    public class AppSettings
    {
        [Obsolete("Use AppMenuListOrder")]
        public AppMenuSettings AppMenuSettings { get; set; }
        /// <summary>
        /// Being a list of MenuType values, this can express which entries appear and in what
        /// order, which the one-boolean-per-entry AppMenuSettings cannot.
        /// </summary>
        public List<Common.App.MenuType> AppMenuListOrder { get; set; }
        public List<int> Licenses { get; set; }
        [Obsolete("Use ForceLanguge in PublicSettings, 16/10-2017, 2.0.856")]
        public int ForceLanguage { get; set; }
        public string EldanorDataVersion { get; set; }
        public string EldanorVersion { get; set; }
        public string DatabaseVersion { get; set; }
        public AbsenceCallInSickSettings AbsenceCallInSickSettings { get; set; }
        /// <summary>
        /// An unset BarcodeFormat is 2, not 0, because of this initializer.
        /// </summary>
        public int BarcodeFormat { get; set; } = 2;
        public UserVariablesApp UserVariables { get; set; }
        public bool HasVouchers { get; set; }
        public string PrivacyPolicyUrl { get; set; }
        public AppPushSettings PushSettings { get; set; }
    }

    /// <summary>
    /// One customer id with any number of connection entries, each pairing a listen endpoint and
    /// hub name with an array of location ids; the arrays are null unless assigned.
    /// </summary>
    public class AppPushSettings
    {
        public int CustomerId { get; set; }
        public AppPushConnectionSettings[] ConnectionSettings { get; set; }
        public class AppPushConnectionSettings
        {
            public string ListenEndpoint { get; set; }
            public string HubName { get; set; }
            public int[] LocationIds { get; set; }
        }
    }

    public class PublicSettings
    {
        /// <summary>
        /// ForceLanguage (int) and ForceLanguageCulture (string) are set independently; nothing
        /// here keeps them consistent.
        /// </summary>
        public int ForceLanguage { get; set; }
        public string ForceLanguageCulture { get; set; }
        public string EldanorDataVersion { get; set; }
        [Obsolete("Once the last iOS Customer has created an Apple account and updated their app (+14 days), delete this")]
        public string EldanorVersion { get; set; }
        public string EldanorFrontendVersion { get; set; }
        public string DatabaseVersion { get; set; }
        public Translation[] Translations { get; set; }
        public AppTheme Theme { get; set; }
        public Common.SSO.LoginFrom UseLoginFrom { get; set; }

    }

    /// <summary>
    /// Display data for one active schema entry: all strings except the Locked and Disabled flags
    /// and ObjectType.
    /// </summary>
    public class SchemaActive
    {
        public string Login { get; set; }
        public string DisplayName { get; set; }
        public string Type { get; set; }

        public string TypeName { get; set; }

        public string Style { get; set; }
        public string ActivityClick { get; set; }

        public string SelectBoxStyle { get; set; }

        public string Domain { get; set; }

        public bool Locked { get; set; }

        public bool Disabled { get; set; }

        public string PrimaryTemplate { get; set; }

        public string ShortDisplayName { get; set; }

        public Q.ObjectTypes ObjectType { get; set; }
    }

    public class UserVariablesApp
    {
        public bool AbsenceRegisterGroup { get; set; }
        public bool AbsenceAllowFutureRegistrationsGroup { get; set; }
        public string Username { get; set; }
        public string Domain { get; set; }
        public List<SchemaActive> SchemaActive { get; set; }
        /// <summary>
        /// A public field rather than a property, initialised to an empty list, so it is non-null
        /// after construction; serializers that ignore fields will not include it.
        /// </summary>
        public List<LstItem> SmsAlertLocations = new List<LstItem>();
        public bool ShowItRule { get; set; }
        public bool AcceptedItRule { get; set; }
        public bool SmsSendCopyChecked { get; set; }
        public bool SmsAllowReplyChecked { get; set; }
        [Obsolete("This has been moved to AppSettings 21/9-2018")]
        public bool HasVouchers { get; set; }
    }

    /// <summary>
    /// Message has a fixed default text, while SupportedVersion and RequestedVersion stay 0 until
    /// the creator sets them.
    /// </summary>
    public class VersionNotSupportedResponse
    {
        public string Message { get; set; } = "The server does not support, or refuses to support, the version that was used in the request.";
        public int SupportedVersion { get; set; }
        public int RequestedVersion { get; set; }
    }

    /// <summary>
    /// Each platform has a raw count and a distinct-user count. Total and TotalDistinctUser are
    /// plain properties, not sums, so whoever fills this object must set them too.
    /// </summary>
    public class AppTokenCount
    {
        public int Unknown { get; set; }
        public int UnknownDistinctUser { get; set; }
        public int Ios { get; set; }
        public int IosDistinctUser { get; set; }
        public int Android { get; set; }
        public int AndroidDistinctUser { get; set; }
        public int Windows { get; set; }
        public int WindowsDistinctUser { get; set; }
        public int Total { get; set; }
        public int TotalDistinctUser { get; set; }
    }

    /// <summary>
    /// Unset DateTime fields read as DateTime.MinValue. DeviceType is a bare int and the Sub* flags
    /// hold per-device subscription choices.
    /// </summary>
    public class AppTokenItem
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string DeviceToken { get; set; }
        public string PushToken { get; set; }
        public string DeviceId { get; set; }
        public string DeviceName { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int DeviceType { get; set; }
        public DateTime LastUpdated { get; set; }
        public bool SubNews { get; set; }
        public bool SubTimetable { get; set; }
        public bool SubTimetableChanges { get; set; }
        public int SubTimetableHoursBefore { get; set; }
        public bool SubGrades { get; set; }
    }

    public class AppTokenForPushNotification
    {
        public List<AppTokenItem> AppTokenItems { get; set; }
        public PushNotificationSettings PushNotificationSettings { get; set; }
    }
}
