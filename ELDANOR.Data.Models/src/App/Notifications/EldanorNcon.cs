/*
 * Plain data models for app push notifications, authentication, group and user records, and
 * absence reporting. Apart from defaults set in initialisers, they have almost no behaviour of
 * their own. Each push notification subclass pins its Type to one NotificationType constant, and
 * PushResultModel pairs such an item with the token it was sent to and the outcome. The
 * authentication commands share device fields through an abstract base, and AbsenceItem builds on
 * AbsenceRegistration by passing its three constructor values straight through. The only logic is
 * the GetStringValue extension, which reads a StringValueAttribute off an enum member by
 * reflection, the way the ReportIntervalEnum members are tagged.
 */
using System;
using System.Collections.Generic;

namespace ELDANOR.Data.Models.App.Notifications
{
    /// <summary>
    /// Records the outcome of sending one notification item to one push token. The class does not
    /// check that AppTokenId and PushToken belong together, so whoever builds it sets all four
    /// values.
    /// </summary>
    public class PushResultModel
    {
        /// <summary>
        /// Reads Unknown (0) when never assigned, because an enum property starts at its zero
        /// value, so an unset result cannot be mistaken for Success.
        /// </summary>
        public PushResult Result { get; set; }
        public string PushToken { get; set; }
        public int AppTokenId { get; set; }
        /// <summary>
        /// Typed as the base class, so any of the notification subclasses can be stored here; the
        /// item's own Type tells which one it is.
        /// </summary>
        public BasePushNotificationItem PushNotification { get; set; }
        /// <summary>
        /// Nested inside PushResultModel, so outside code names it PushResultModel.PushResult. The
        /// values are explicit, so adding a member in the middle would not renumber the others.
        /// </summary>
        public enum PushResult
        {
            Unknown = 0,
            Success = 1,
            InvalidRegistration = 2,
            MissingRegistration = 3,
            NotRegistered = 4,
            InvalidPackageName = 5
        }
    }
}
namespace ELDANOR.Data.Models.App.Notifications
{
    /// <summary>
    /// Type is read-only and fixed by the override, so this class always reports TimetableChanged
    /// no matter how it was built; Id is the only data it adds.
    /// </summary>
    public class TimetableChangedPushNotification : BasePushNotificationItem
    {
        public int Id { get; set; }
        public override ELDANOR.Common.NotificationType Type { get { return ELDANOR.Common.NotificationType.TimetableChanged; } }
    }

    /// <summary>
    /// Adds no data; the subclass exists only to fix Type to Timetable.
    /// </summary>
    public class TimetablePushNotification : BasePushNotificationItem
    {
        public override ELDANOR.Common.NotificationType Type { get { return ELDANOR.Common.NotificationType.Timetable; } }
    }

    /// <summary>
    /// Reports NotificationType.Unknown and, like Timetable, carries no payload of its own.
    /// </summary>
    public class UnknownPushNotification : BasePushNotificationItem
    {
        public override ELDANOR.Common.NotificationType Type { get { return ELDANOR.Common.NotificationType.Unknown; } }
    }
}
namespace ELDANOR.Data.Models.App.CheckInOut
{
    /// <summary>
    /// Carries only the free-text absence message, which is null unless set.
    /// </summary>
    public class CheckOutRequest
    {
        public string AbsenceMessage { get; set; }
    }
}
namespace ELDANOR.Data.Models.App.Authenticate
{
    /// <summary>
    /// Username and password variant of the authenticate command; the device fields come from the
    /// abstract base.
    /// </summary>
    public class BasicAuthenticateCommand : AuthenticateCommand
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Token variant: the caller sends an AuthToken instead of credentials, with the same device
    /// fields.
    /// </summary>
    public class TokenAuthenticateCommand : AuthenticateCommand
    {
        public string AuthToken { get; set; }
    }

    /// <summary>
    /// Abstract, so a request is always one of the concrete subclasses above; code that receives an
    /// AuthenticateCommand tells them apart by type test.
    /// </summary>
    public abstract class AuthenticateCommand
    {
        public string DeviceId { get; set; }
        public string DeviceName { get; set; }
        public ELDANOR.Common.PhoneTypeClass PhoneType { get; set; }
    }
}
namespace ELDANOR.Data.Models.APCOA
{
    /// <summary>
    /// Pairs an error code with a message through explicit backing fields and plain setters;
    /// nothing keeps the message in step with the code.
    /// </summary>
    public class Errors
    {
        //-------------------------------------------
        private ELDANOR.Common.APCOA.ErrorCodes m_ErrorCode;
        public ELDANOR.Common.APCOA.ErrorCodes ErrorCode
        {
            get { return this.m_ErrorCode; }
            set { this.m_ErrorCode = value; }
        }
        //-------------------------------------------
        private string m_ErrorMessage;
        public string ErrorMessage
        {
            get { return this.m_ErrorMessage; }
            set { this.m_ErrorMessage = value; }
        }
        //-------------------------------------------
    }
}
namespace ELDANOR.Data.Models.APCOA
{
    /// <summary>
    /// Facilities starts as null, not as an empty list, so readers must check it before enumerating
    /// unless the creator assigns one.
    /// </summary>
    public class Group
    {
        //-------------------------------------------
        private int m_Id;
        public int Id
        {
            get { return this.m_Id; }
            set { this.m_Id = value; }
        }
        //-------------------------------------------
        private System.Collections.Generic.List<string> m_Facilities;
        public System.Collections.Generic.List<string> Facilities
        {
            get { return this.m_Facilities; }
            set { this.m_Facilities = value; }
        }
        //-------------------------------------------
        private string m_Name;
        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }
        //-------------------------------------------
    }
}
namespace ELDANOR.Data.Models.APCOA
{
    /// <summary>
    /// User record with explicit backing fields. The setters store values as given, with no
    /// validation.
    /// </summary>
    public class User
    {
        //-------------------------------------------
        private string m_Ident;
        public string Ident
        {
            get { return this.m_Ident; }
            set { this.m_Ident = value; }
        }
        //-------------------------------------------
        private string m_Name;
        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }
        //-------------------------------------------
        private string m_Email;
        public string Email
        {
            get { return this.m_Email; }
            set { this.m_Email = value; }
        }
        //-------------------------------------------
        private int m_Id;
        public int Id
        {
            get { return this.m_Id; }
            set { this.m_Id = value; }
        }
        //-------------------------------------------
        private int m_GroupId;
        /// <summary>
        /// A plain int; nothing here checks that it matches any Group.Id.
        /// </summary>
        public int GroupId
        {
            get { return this.m_GroupId; }
            set { this.m_GroupId = value; }
        }

        //-------------------------------------------
        private System.Collections.Generic.List<string> m_Plates;
        /// <summary>
        /// Null until assigned, like Group.Facilities.
        /// </summary>
        public System.Collections.Generic.List<string> Plates
        {
            get { return this.m_Plates; }
            set { this.m_Plates = value; }
        }
        //-------------------------------------------
        private System.DateTime m_ValidFrom;
        /// <summary>
        /// An unset ValidFrom or ValidTo holds DateTime.MinValue, and nothing here enforces
        /// ValidFrom &lt;= ValidTo, so any range check happens in the caller.
        /// </summary>
        public System.DateTime ValidFrom
        {
            get { return this.m_ValidFrom; }
            set { this.m_ValidFrom = value; }
        }
        //-------------------------------------------
        private System.DateTime m_ValidTo;

        public System.DateTime ValidTo
        {
            get { return this.m_ValidTo; }
            set { this.m_ValidTo = value; }
        }
        //-------------------------------------------

    }
}
namespace ELDANOR.Data.Models.Adduser
{
    /// <summary>
    /// These are public fields rather than properties, so reflection or binding that looks only at
    /// properties will not see them. The initialisers make both strings empty and all three flags
    /// false for a new instance, so GroupName and distinguishedName are null only if null is
    /// assigned explicitly.
    /// </summary>
    public class AddExtraGroups2Groups
    {
        //-------------------------------------------
        public bool MailEnabled = false;
        //-------------------------------------------
        public string GroupName = "";
        //-------------------------------------------
        public bool AddToActivities = false;
        //-------------------------------------------
        public string distinguishedName = "";
        //-------------------------------------------
        public bool AddToTemplateGroups = false;
        //-------------------------------------------

    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// AbsenceReason starts as an empty string rather than null, so a caller can test its length
    /// without a null check unless null is assigned explicitly.
    /// </summary>
    public class AbsenceCallInSick
    {
        //-------------------------------------------
        public string AbsenceReason { get; set; } = "";
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Settings for reporting sickness or absence. The strings start empty but Templates starts
    /// null, so readers can skip null checks on the strings but not on the list. Keyword is marked
    /// Obsolete with a pointer to RegisterSick, so any use of it produces a compiler warning.
    /// RegisterSick and RegisterAbsence are independent booleans, and nothing prevents both being
    /// true or both false.
    /// </summary>
    public class AbsenceCallInSickSettings
    {
        //-------------------------------------------
        public bool AbsenceOnTemplate { get; set; }
        //-------------------------------------------
        public bool ElevplanOnTemplate { get; set; }
        //-------------------------------------------
        public int AbsenceSettingsId { get; set; }
        //-------------------------------------------
        public bool RequireReasonOnReportAbsence { get; set; }
        //-------------------------------------------
        public string Description { get; set; } = "";

        //-------------------------------------------
        [Obsolete("Deprecated, check RegisterSick")]
        public string Keyword { get; set; } = "";
        //-------------------------------------------
        public bool OnlyTouchCurrentAndFuture { get; set; }
        //-------------------------------------------
        public string IgnoreMessageStart { get; set; } = "";
        //-------------------------------------------
        public string IgnoreMessageEnd { get; set; } = "";
        //-------------------------------------------
        public List<AbsenceTemplateMessage> Templates { get; set; }
        //-------------------------------------------
        public bool AllowAllDayRegistration { get; set; }
        //-------------------------------------------
        public bool RegisterSick { get; set; }
        //-------------------------------------------
        public bool RegisterAbsence { get; set; }
        //-------------------------------------------
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Per-student absence totals. Nothing checks that Late, Legal, Illegal and Present add up to
    /// TotalMinutes; the relation is left to whoever fills the object.
    /// </summary>
    public class AbsenceData
    {
        //-------------------------------------------
        public int SLI_ID { get; set; }
        //-------------------------------------------
        public string name { get; set; }
        //-------------------------------------------
        public string login { get; set; }
        //-------------------------------------------
        public int TotalMinutes { get; set; }
        //-------------------------------------------
        public int Late { get; set; }
        //-------------------------------------------
        public int Legal { get; set; }
        //-------------------------------------------
        public int Illegal { get; set; }
        //-------------------------------------------
        public int Present { get; set; }
        //-------------------------------------------
        public int Trend { get; set; }
        //-------------------------------------------
        public bool IsActive { get; set; }
        //-------------------------------------------
        public string reason { get; set; }
        //-------------------------------------------
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// One absence registration for a student and lesson. StartDate and StartTime are separate
    /// DateTime values, so a consumer decides which part of each to use. Status reads Attended, the
    /// zero member of AbsenceStatusEnum, when unset. NoteType is int? here but a plain int on
    /// AbsenceNote, so copying between the two has to handle null.
    /// </summary>
    public class AbsenceEvent
    {
        //-------------------------------------------
        public string EventId { get; set; }

        public int ServerId { get; set; }
        //-------------------------------------------
        public string LessonNumber { get; set; }
        //-------------------------------------------
        public string StudentLogin { get; set; }
        //-------------------------------------------
        public System.DateTime StartDate { get; set; }
        //-------------------------------------------
        public System.DateTime StartTime { get; set; }
        //-------------------------------------------
        public System.DateTime EndTime { get; set; }
        //-------------------------------------------
        public string Activity { get; set; }
        //-------------------------------------------
        public string ActivityDisplayName { get; set; }
        //-------------------------------------------
        public string ActivityShortDescription { get; set; }
        //-------------------------------------------
        public string ActivityDescription { get; set; }
        //-------------------------------------------
        public int SliId { get; set; }
        //-------------------------------------------
        public string StudentName { get; set; }
        //-------------------------------------------
        public string ActivityType { get; set; }
        //-------------------------------------------
        public string Course { get; set; }
        //-------------------------------------------
        public string CourseDescription { get; set; }
        //-------------------------------------------
        public string CourseShortDescription { get; set; }
        //-------------------------------------------
        public string StudentReason { get; set; }
        //-------------------------------------------
        public AbsenceStatusEnum Status { get; set; }
        //-------------------------------------------
        public int MinutesAbsence { get; set; }

        //-------------------------------------------
        public int MinutesTotal { get; set; }
        //-------------------------------------------
        public string Note { get; set; }
        //-------------------------------------------
        public string NoteOwner { get; set; }
        //-------------------------------------------
        public int? NoteType { get; set; }
        //-------------------------------------------
        public string AdminNote { get; set; }
        //-------------------------------------------
        public bool VisibleForStudent { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Extends AbsenceRegistration with display data. Its only constructor hands sliId, tooLate and
    /// absenceStatus to the base unchanged. Because there is no parameterless constructor, every
    /// creation site must supply those three values. The lists and picture strings stay null until
    /// assigned.
    /// </summary>
    public class AbsenceItem : AbsenceRegistration
    {
        //-------------------------------------------
        public string UserName { get; set; }
        //-------------------------------------------
        public string FirstName { get; set; }

        //-------------------------------------------
        public string LastName { get; set; }

        //-------------------------------------------
        public List<AbsenceSms> TextMessages { get; set; }
        //-------------------------------------------
        public List<AbsenceNote> Notes { get; set; }
        //-------------------------------------------
        public string Picture { get; set; }
        //-------------------------------------------
        public string PictureSmall { get; set; }
        //-------------------------------------------
        public string PictureMedium { get; set; }
        //-------------------------------------------
        public string PictureLarge { get; set; }
        //-------------------------------------------
        public string AbsenceReason { get; set; }
        //-------------------------------------------
        public AbsenceItem(string sliId, string tooLate, int absenceStatus) : base(sliId, tooLate, absenceStatus)
        {
        }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// A single note on an absence. The dates and creation time are strings, so no format is
    /// enforced here, and NoteType is a non-nullable int that reads 0 when unset.
    /// </summary>
    public class AbsenceNote
    {
        //-------------------------------------------
        public string NoteCreateTime { get; set; }
        //-------------------------------------------
        public string NoteMessage { get; set; }
        //-------------------------------------------
        public string NoteDate { get; set; }
        //-------------------------------------------
        public int NoteType { get; set; }
        //-------------------------------------------
        public string NoteOwner { get; set; }

        //-------------------------------------------
        public string NoteOwnerDomain { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Base registration. SLI_ID and TooLate are strings here, although other models hold SLI_ID as
    /// an int and AbsenceSettings holds TooLate as an int. Status is an int rather than
    /// AbsenceStatusEnum, so callers convert when moving values between these types.
    /// </summary>
    public class AbsenceRegistration
    {
        //-------------------------------------------
        public string SLI_ID { get; set; }
        //-------------------------------------------
        public string TooLate { get; set; }
        //-------------------------------------------
        public int Status { get; set; }
        //-------------------------------------------
        public AbsenceRegistration(string sliId, string tooLate, int absenceStatus)
        {
            // Copies the three arguments verbatim with no checks, so null or empty strings are
            // stored as given; for example, ("12", "5", 2) yields SLI_ID "12", TooLate "5" and
            // Status 2.
            SLI_ID = sliId;
            TooLate = tooLate;
            Status = absenceStatus;
        }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Display and access settings for absence views. The four colour strings default to empty,
    /// StudentReasonDaysBack to 7, and ShowActivity and ShowCourse to true; every other bool and
    /// int starts at false or 0, and ReportInterval and Pages start null. ShowAdminNotes is
    /// Obsolete in favour of ShowAdminTeacherNotes, and the two are separate properties, so setting
    /// one does not update the other.
    /// </summary>
    public class AbsenceSettings
    {
        //-------------------------------------------
        public bool AbsenceShowLegal { get; set; }
        //-------------------------------------------
        public bool AbsenceShowIllegal { get; set; }
        //-------------------------------------------
        public string AbsenceColorPresent { get; set; } = "";
        //-------------------------------------------
        public string AbsenceColorLate { get; set; } = "";
        //-------------------------------------------
        public string AbsenceColorLegal { get; set; } = "";
        //-------------------------------------------
        public string AbsenceColorIllegal { get; set; } = "";
        //-------------------------------------------
        public int DaysBack { get; set; }
        //-------------------------------------------
        public bool AbsenceShowLate { get; set; }
        //-------------------------------------------
        public int TooLate { get; set; }
        //-------------------------------------------
        public string PresentLabel { get; set; }
        //-------------------------------------------
        public string LateLabel { get; set; }
        //-------------------------------------------
        public string LegalLabel { get; set; }
        //-------------------------------------------
        public string IllegalLabel { get; set; }
        //-------------------------------------------
        public bool ShowAbsenceReason { get; set; }
        //-------------------------------------------
        public bool ShowPercentOnStudentStat { get; set; }
        //-------------------------------------------
        public ReportInterval ReportInterval { get; set; }
        //-------------------------------------------
        public bool UseCards { get; set; }
        //-------------------------------------------
        public bool ShowGrades { get; set; }
        //-------------------------------------------
        public int ViewAccessDaysBack { get; set; }
        //-------------------------------------------
        public int ViewAccessDaysForward { get; set; }
        //-------------------------------------------
        public int StudentReasonDaysBack { get; set; } = 7;
        //-------------------------------------------
        [Obsolete("Use 'ShowAdminTeacherNotes' instead")]
        public bool ShowAdminNotes { get; set; }
        //-------------------------------------------
        public bool ShowAdminTeacherNotes { get; set; }
        //-------------------------------------------
        public bool ShowActivity { get; set; } = true;
        //-------------------------------------------
        public bool ShowCourse { get; set; } = true;
        //-------------------------------------------
        public List<ELDANOR.Common.App.AbsencePage> Pages { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Text-message record that keeps all four values as strings, including both timestamps, so
    /// their format is decided wherever they are filled.
    /// </summary>
    public class AbsenceSms
    {
        //-------------------------------------------
        public string SmsKeyword { get; set; }

        //-------------------------------------------
        public string SmsMessage { get; set; }

        //-------------------------------------------
        public string SmsReceiveTimestamp { get; set; }

        //-------------------------------------------
        public string SmsValidTimestamp { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Wraps one template text; AbsenceCallInSickSettings.Templates holds a list of these.
    /// </summary>
    public class AbsenceTemplateMessage
    {
        //-------------------------------------------
        public string Text { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Explicit numbers 0 to 3. default(AbsenceStatusEnum) is Attended, which is what an unset
    /// AbsenceEvent.Status reads as.
    /// </summary>
    public enum AbsenceStatusEnum
    {
        Attended = 0,
        TooLate = 1,
        ApprovedAbsence = 2,
        IllegalAbsence = 3
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Bundles one student's statistics. The per-activity and per-course arrays name the Students
    /// namespace in full, and every member starts null until assigned.
    /// </summary>
    public class AppStudentStatistics
    {
        //-------------------------------------------
        public AbsenceEvent[] StudentRegisteredAbsence { get; set; }
        //-------------------------------------------
        public ELDANOR.Data.Models.Absence.Students.StudentAbsencePrActivity[] StudentAbsencePrActivity { get; set; }
        //-------------------------------------------
        public ELDANOR.Data.Models.Absence.Students.StudentAbsencePrCourse[] StudentAbsencePrCourse { get; set; }
        //-------------------------------------------
        public AbsenceData StudentAbsence { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Each member carries a Description attribute that reflection can read, but neither carries a
    /// StringValue, so GetStringValue returns null for both.
    /// </summary>
    public enum CalculationView
    {
        [System.ComponentModel.Description("Display calculations in minutes")]
        Minutes = 0,
        [System.ComponentModel.Description("Display calculations in lessons")]
        Lessons = 1
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Shares its name with ELDANOR.Data.Models.Absence.Students.ContinuousDay, but this one holds
    /// AvailableMinutes and AbsMinutes as double while that one uses int. A file importing both
    /// namespaces must qualify the name. All members are public fields, not properties.
    /// </summary>
    public class ContinuousDay
    {
        //-------------------------------------------
        public int SLI_ID;
        //-------------------------------------------
        public System.DateTime StartDate;
        //-------------------------------------------
        public string studentname;
        //-------------------------------------------
        public string login;
        //-------------------------------------------
        public int LessonsThere;
        //-------------------------------------------
        public double AvailableMinutes;
        //-------------------------------------------
        public double AbsMinutes;
        //-------------------------------------------
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Every member has both a Description and a StringValue, and GetStringValue returns the
    /// StringValue text, not the Description. The numbers are explicit, so values stay fixed
    /// however members are reordered.
    /// </summary>
    public enum ReportIntervalEnum
    {
        /// <summary>
        /// Members that carry AllowedELDANORPrograms are restricted to the programs listed.
        /// Members without the attribute have no such restriction in this enum.
        /// </summary>
        [System.ComponentModel.Description("Optional time span")]
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2011, ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2014)]
        [StringValue("Custom Interval")]
        Custom = 0,
        /// <summary>
        /// Last30Days, like ThisMonth, LastMonth, Everything, Last8Weeks and Last7Days, has no
        /// AllowedELDANORPrograms attribute. Only Custom, SchoolPeriod, EducationPeriod, Semester
        /// and Mixed carry it, and each lists the same two programs.
        /// </summary>
        [System.ComponentModel.Description("Last 30 days")]
        [StringValue("Last 30 Days")]
        Last30Days = 1,
        [System.ComponentModel.Description("This month")]
        [StringValue("This Month")]
        ThisMonth = 2,
        [System.ComponentModel.Description("Last month")]
        [StringValue("Last Month")]
        LastMonth = 3,
        [System.ComponentModel.Description("All registered data")]
        [StringValue("Everything")]
        Everything = 4,
        /// <summary>
        /// The two texts differ here: GetStringValue on Last8Weeks returns "Last 8 Weeks", while
        /// its Description reads "Last 2 month".
        /// </summary>
        [System.ComponentModel.Description("Last 2 month")]
        [StringValue("Last 8 Weeks")]
        Last8Weeks = 5,
        [System.ComponentModel.Description("School period")]
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2011, ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2014)]
        [StringValue("School Period")]
        SchoolPeriod = 6,
        [System.ComponentModel.Description("Education Period")]
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2011, ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2014)]
        [StringValue("Education Period")]
        EducationPeriod = 7,
        [System.ComponentModel.Description("Semester")]
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2011, ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2014)]
        [StringValue("Semester")]
        Semester = 8,
        /// <summary>
        /// Listed after Semester with value 9, so sorting members by value places it between
        /// Semester and Mixed, not next to Last30Days.
        /// </summary>
        [System.ComponentModel.Description("Last 7 days")]
        [StringValue("Last 7 Days")]
        Last7Days = 9,
        [System.ComponentModel.Description("Mixed")]
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2011, ELDANOR.Common.ELDANORPrograms.ELDANOR_AP_2014)]
        [StringValue("Mixed")]
        Mixed = 10
    }
}
namespace ELDANOR.Data.Models.Absence.Students
{
    /// <summary>
    /// Counterpart of Absence.ContinuousDay with int minutes. Assigning from the double version
    /// needs an explicit cast, which drops the fractional part, so 42.7 becomes 42.
    /// </summary>
    public class ContinuousDay
    {
        //-------------------------------------------
        public int SLI_ID;
        //-------------------------------------------
        public System.DateTime StartDate;
        //-------------------------------------------
        public string studentname;
        //-------------------------------------------
        public string login;
        //-------------------------------------------
        public int LessonsThere;
        //-------------------------------------------
        public int AvailableMinutes;
        //-------------------------------------------
        public int AbsMinutes;
        //-------------------------------------------
    }
}
namespace ELDANOR.Data.Models.Absence.Students
{
    /// <summary>
    /// Identifies a student. SLI_ID is an int here, matching AbsenceData and AbsenceEvent.SliId but
    /// not the string on AbsenceRegistration.
    /// </summary>
    public class StudentInfo
    {
        //-------------------------------------------
        public string FullName { get; set; }
        //-------------------------------------------
        public string SSN { get; set; }
        //-------------------------------------------
        public int SLI_ID { get; set; }
        //-------------------------------------------
        public string UserName { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence.Students
{
    /// <summary>
    /// Pairs a StudentInfo with its per-day entries; Days uses the richer
    /// StudentAbsenceDayWithReasons type.
    /// </summary>
    public class StudentAbsenceDaysInfo
    {
        //-------------------------------------------
        public StudentInfo Info { get; set; }
        //-------------------------------------------
        public StudentAbsenceDayWithReasons[] Days { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence.Students
{
    /// <summary>
    /// Minutes are float here, unlike the int and double versions elsewhere, and Reasons is an
    /// array that starts null.
    /// </summary>
    public class StudentAbsenceDay
    {
        //-------------------------------------------
        public System.DateTime Date { get; set; }
        //-------------------------------------------
        public float AvailableMinutes { get; set; }
        //-------------------------------------------
        public float AbsenceMinutes { get; set; }
        //-------------------------------------------
        public string[] Reasons { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence.Students
{
    /// <summary>
    /// Adds reasons split by source on top of the inherited Reasons array; the class itself does
    /// not fill or merge any of them.
    /// </summary>
    public class StudentAbsenceDayWithReasons : StudentAbsenceDay
    {
        //-------------------------------------------
        public string[] StudentReasons { get; set; }
        //-------------------------------------------
        public string[] AdminReasons { get; set; }
        //-------------------------------------------
        public string[] TeacherReasons { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence.Students
{
    /// <summary>
    /// Per-activity counts for one student, with lower-case names as they stand. Nothing ties total
    /// to the sum of late, legal, illegal and present.
    /// </summary>
    public class StudentAbsencePrActivity
    {
        //-------------------------------------------
        public int SLI_ID { get; set; }
        //-------------------------------------------
        public string activity { get; set; }
        //-------------------------------------------
        public string activityType { get; set; }
        //-------------------------------------------
        public string name { get; set; }
        //-------------------------------------------
        public int total { get; set; }
        //-------------------------------------------
        public int late { get; set; }
        //-------------------------------------------
        public int legal { get; set; }
        //-------------------------------------------
        public int illegal { get; set; }
        //-------------------------------------------
        public int present { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence.Students
{
    /// <summary>
    /// The same counts per course. Unlike StudentAbsencePrActivity it has no SLI_ID, so the student
    /// is known only from the object that holds it, such as AppStudentStatistics.
    /// </summary>
    public class StudentAbsencePrCourse
    {
        //-------------------------------------------
        public string course { get; set; }
        //-------------------------------------------
        public string courseLevel { get; set; }
        //-------------------------------------------
        public string courseDescription { get; set; }
        //-------------------------------------------
        public string courseShortDescription { get; set; }
        //-------------------------------------------
        public int total { get; set; }
        //-------------------------------------------
        public int late { get; set; }
        //-------------------------------------------
        public int legal { get; set; }
        //-------------------------------------------
        public int illegal { get; set; }
        //-------------------------------------------
        public int present { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Carries one note to attach to a set of timetable items for a student. SliId is a string
    /// here, and the item list starts null until assigned.
    /// </summary>
    public class CreateNoteCommand
    {
        public List<TimetableItem> TimetableItems { get; set; }
        public ELDANOR.Data.Models.Absence.AbsenceNote Note { get; set; }
        public string SliId { get; set; }
    }
}
namespace ELDANOR.Data.Models
{
    /// <summary>
    /// Any implementer must expose a settable timetable id, admin server id and absence reason; the
    /// interface adds no other requirement.
    /// </summary>
    public interface IEventItem
    {
        string TimetableId { get; set; }

        int AdminServerId { get; set; }

        string AbsenceReason { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Follow-up figures per student. AbsencePercent is a float and Trend is a decimal. LastMsgSent
    /// is a nullable DateTime, so it may hold no value, whereas AbsencePrDay stores LastMsgSent as
    /// a string.
    /// </summary>
    public class FollowupData
    {
        //-------------------------------------------
        public int SLI_ID { get; set; }

        //-------------------------------------------
        public string GivenName { get; set; }
        //-------------------------------------------
        public string SurName { get; set; }
        //-------------------------------------------
        public float AbsencePercent { get; set; }
        //-------------------------------------------
        public int ContinoiusAbsenceDays { get; set; }
        //-------------------------------------------
        public string StudieNR { get; set; }
        //-------------------------------------------
        public string InternshipCategoryCode { get; set; }
        //-------------------------------------------
        public decimal Trend { get; set; }
        //-------------------------------------------
        public bool hasNotes { get; set; }
        //-------------------------------------------
        public DateTime? LastMsgSent { get; set; }
        //-------------------------------------------
        public string LastMsgSentBy { get; set; }
        //-------------------------------------------
        public string BeAwareNote { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Per-student, per-day minutes plus the same follow-up fields as FollowupData. Nothing
    /// enforces TotalMinutes = AbsenseMinutes + PresentMinutes.
    /// </summary>
    public class AbsencePrDay
    {
        //-------------------------------------------
        public int SLI_ID { get; set; }
        public string GivenName { get; set; }
        public string SurName { get; set; }
        public DateTime StartDate { get; set; }
        public int AbsenseMinutes { get; set; }
        public int TotalMinutes { get; set; }
        public int PresentMinutes { get; set; }
        //-------------------------------------------
        public string StudieNR { get; set; }
        //-------------------------------------------
        public string InternshipCategoryCode { get; set; }
        //-------------------------------------------
        public decimal Trend { get; set; }
        //-------------------------------------------
        public bool hasNotes { get; set; }
        //-------------------------------------------
        public string LastMsgSent { get; set; }
        //-------------------------------------------
        public string LastMsgSentBy { get; set; }

        //-------------------------------------------
        public string BeAwareNote { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Grade record. DueDate and FormattedDueDate are set separately, so the formatted text can
    /// disagree with the DateTime if only one of them is updated.
    /// </summary>
    public class Grades
    {
        //-------------------------------------------
        public int Id { get; set; }
        //-------------------------------------------
        public DateTime DueDate { get; set; }
        //-------------------------------------------
        public string FormattedDueDate { get; set; }
        //-------------------------------------------
        public string EvaluationFormDescription { get; set; }
        //-------------------------------------------
        public string EducationDescription { get; set; }
        //-------------------------------------------
        public string CourseDescription { get; set; }
        //-------------------------------------------
        public string CourseLevel { get; set; }
        //-------------------------------------------
        public string GradeValue { get; set; }
        //-------------------------------------------
        public string GradeType { get; set; }
        //-------------------------------------------
        public string GradeTypeDescription { get; set; }
    }
}
namespace ELDANOR.Data.Models
{
    /// <summary>
    /// Obsolete and pointing to GradesViewType, so any use triggers a compiler warning. The values
    /// start at 1, so default(DefaultGradeView) is 0, which names no member.
    /// </summary>
    [Obsolete("Use ELDANOR.Common.App.GradesViewType")]
    public enum DefaultGradeView
    {
        //-------------------------------------------
        Day = 1,
        //-------------------------------------------
        Course = 2,
        //-------------------------------------------
        Period = 3,
    }
}
namespace ELDANOR.Data.Models.Absence.CallInAbsence
{
    /// <summary>
    /// No explicit values, so Absence is 0 and Sick is 1; an unset AbsenceType reads as Absence.
    /// </summary>
    public enum CallInAbsenceType
    {
        Absence,
        Sick
    }
}
namespace ELDANOR.Data.Models.Absence.CallInAbsence
{
    /// <summary>
    /// A payload built without a reason carries string.Empty rather than null, because of the
    /// initialiser on AbsenceReason.
    /// </summary>
    public class CallInAbsencePayload
    {
        public CallInAbsenceType AbsenceType { get; set; }
        public string AbsenceReason { get; set; } = string.Empty;
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// FromDate and ToDate are independent of Type. Nothing here derives them from the chosen
    /// interval or checks FromDate &lt;= ToDate, and both default to DateTime.MinValue.
    /// </summary>
    public class ReportInterval
    {
        public ReportIntervalEnum Type { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int StudentsCount { get; set; }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Holds one display string for an enum member. The class has no AttributeUsage, so the
    /// defaults apply: it may be placed on any target, at most once per element.
    /// </summary>
    public class StringValueAttribute : Attribute
    {
        /// <summary>
        /// The protected setter means only this class or a subclass can change the value after the
        /// constructor sets it.
        /// </summary>
        public string StringValue { get; protected set; }

        public StringValueAttribute(string value)
        {
            this.StringValue = value;
        }
    }
}
namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// Holds the GetStringValue extension, which becomes available on any enum value wherever this
    /// namespace is imported.
    /// </summary>
    public static class Enumeration
    {
        /// <summary>
        /// Finds the member's field by name, reads its StringValueAttribute and returns the text,
        /// or null when there is none. Example: ReportIntervalEnum.Last30Days gives ToString
        /// "Last30Days", the field of that name carries "Last 30 Days", and that text is returned;
        /// CalculationView.Minutes has no such attribute and yields null.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            // ToString yields a member name only for a declared value. For (ReportIntervalEnum)42
            // it yields "42", GetField returns null, and the chained call throws
            // NullReferenceException; a null value throws at GetType. Passing false means
            // inherited attributes are not searched.
            StringValueAttribute[] output = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];

            // An empty array means the member exists but has no StringValue, and the caller
            // receives null rather than the member name.
            if (output.Length == 0)
            {
                return null;
            }
            else
            {
                // Only the first attribute is read; with the default AttributeUsage a member can
                // carry at most one anyway.
                return output[0].StringValue;
            }
        }
    }
}
