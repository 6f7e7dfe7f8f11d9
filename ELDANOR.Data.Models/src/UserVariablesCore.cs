/*
 * Serializable bag of per-user session state. It covers identity and domain, language, many
 * access-group flags, search and template lists, display, subscription, exam, parking, link,
 * welcome and SMS settings, and a nested AbsenceObject. Most members are auto-properties, but
 * STIL_Groups, DisableEnable_GroupsFor, SMSAlertLocations, GU_Groups, MU_Groups and Links are
 * public fields. Members without an initializer start null, false, 0 or MinValue, while those with
 * a collection initializer start empty. AbsenceObject works out its protocol date window from
 * today's date and two day counts on each read.
 */
using System;
using System.Collections.Generic;
using ELDANOR.Common;
using ELDANOR.Common.SSO;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.Exam;

namespace ELDANOR.Data.Models
{
    [Serializable]
    public class UserVariablesCore
    {
        /// <summary>
        /// Primary key for student/teacher table
        /// </summary>
        public long SLI_ID { get; set; }

        /// <summary>
        /// Starts at -1 rather than 0, as do UserinfoMailSetting and ExamsID below, so a 0 read
        /// back was set by a caller.
        /// </summary>
        public int WebSiteID { get; set; } = -1;
        public bool DomainAdmin { get; set; }
        public string UserType { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Domain { get; set; } = "";
        public string DomainFromLogin { get; set; } = "";
        public string ServerURL { get; set; } = "";
        public string Kiosk_AllowPasswordChangeGroup { get; set; } = "";
        /// <summary>
        /// Starts as LanguageTypes.da_DK until a caller sets the user's language.
        /// </summary>
        public LanguageTypes LanguageID { get; set; } = LanguageTypes.da_DK;
        /// <summary>
        /// Starts true, unlike most flags here, which start false.
        /// </summary>
        public bool KioskSSNClearText { get; set; } = true;

        public bool EnablePictures { get; set; }
        public bool GradesFound { get; set; }
        public bool ShowITRule { get; set; }
        public bool AcceptedITRule { get; set; }

        /// <summary>
        /// STIL_Groups and DisableEnable_GroupsFor are public fields with no initializer, so they
        /// are null until assigned and must be checked before iterating.
        /// </summary>
        public List<STILTemplate> STIL_Groups;

        public string[] DisableEnable_GroupsFor;
        public bool KioskMode { get; set; }
        public bool PhotoBoothMode { get; set; }
        public bool CPPasswordOK { get; set; }

        /// <summary>
        /// A public field created as an empty list, so it can be added to without a null check.
        /// </summary>
        public List<LstItem> SMSAlertLocations = new List<LstItem>();

        public bool AppSelfieAccessGroup { get; set; }
        public bool AppNewsADGroup { get; set; }
        public bool AppSchoolInfo { get; set; }
        public bool SMSLogFullAccess { get; set; }
        public bool AbsenceNewstats { get; set; }
        public bool AbsenceAdminGroup { get; set; }
        public bool AbsenceStatHeadmasterGroup { get; set; }
        public bool AbsenceStatCounselorGroup { get; set; }
        public bool AbsenceStatStandardGroup { get; set; }
        public bool AbsenceRegisterGroup { get; set; }
        public bool AbsenceAllowFutureRegistrationsGroup { get; set; }
        public bool AbsenceAllowExcludeCourseForeverGroup { get; set; }
        public bool ShowShoppingCart { get; set; }
        /// <summary>
        /// ADGroups, GroupFolderMembership, AL_Groups, CSP_Groups, CSP_GroupsFor,
        /// DisableEnable_Groups and Internet_Block_Groups have no initializer and start null.
        /// </summary>
        public string[] ADGroups { get; set; }
        public bool GroupFolders { get; set; }
        public string[] GroupFolderMembership { get; set; }
        public string GroupFolderType { get; set; } = "";
        
        /// <summary>
        /// The SQL string and its list form are separate members that start empty; setting one does
        /// not update the other.
        /// </summary>
        public string SearchAccessGroupsSQLActivities { get; set; } = "";
        
       public List<string> SearchAccessGroupsSQLActivitiesList { get; set; } = new List<string>();
        public string SearchAccessGroupsSQL { get; set; } = "";
        
        /// <summary>
        /// Each of these Template lists starts empty and is filled separately; the plain, GU and MU
        /// variants do not share entries.
        /// </summary>
        public List<Template> SearchAccessGroupsSQLList { get; set; } = new List<Template>();
        public List<Template> SearchAccessGroupsGUSQLList { get; set; } = new List<Template>();
        public List<Template> SearchAccessGroupsMUSQLList { get; set; } = new List<Template>();
        public int UserinfoMailSetting { get; set; } = -1;
        public bool UserinfoMailContactExists { get; set; }
        public string FullNameDisplay { get; set; } = "";
        public string FirstNameDisplay { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public bool UserInfoSelfieEnabled { get; set; }
        public bool UserInfoAppSelfieEnabled { get; set; }
        public bool Subscription_ShowNews { get; set; }
        public bool Subscription_SendNews { get; set; }
        public bool Subscription_ShowTimeTable { get; set; }
        public bool Subscription_ShowTimeTableChanges { get; set; }
        public bool Subscription_ShowGrades { get; set; }
        public string[] AL_Groups { get; set; }
        /// <summary>
        /// GU_Groups and MU_Groups are public fields created empty, unlike AL_Groups just above,
        /// which starts null.
        /// </summary>
        public List<LstItem> GU_Groups = new List<LstItem>();
        public List<LstItem> MU_Groups = new List<LstItem>();
        public bool ShowCPR { get; set; }
        public bool ShowTelephone { get; set; }
        public bool ShowSamAccountName { get; set; }
        public bool ShowUPN { get; set; }
        public bool ShowEmployeeSSN { get; set; }
        public string[] CSP_Groups { get; set; }
        public bool CSP_ShowSamAccountName { get; set; }
        public bool CSP_ShowUPN { get; set; }
        public bool CSP_ShowChangePasswordAtNextLogon { get; set; }
        public bool CSP_ForceChangePasswordAtNextLogon { get; set; }
        public string[] CSP_GroupsFor { get; set; }
        /// <summary>
        /// Starts true, while the other CSP flags start false.
        /// </summary>
        public bool CSP_ResetForGroups { get; set; } = true;
        /// <summary>
        /// The Template list and the SQL string that follows are kept separately; nothing here
        /// builds one from the other.
        /// </summary>
        public List<Template> CSP_GroupsForList { get; set; } = new List<Template>();
        public string CSP_GroupsForSQLStr { get; set; } = "";
        public int CSP_MaxUsers { get; set; }
        public string[] DisableEnable_Groups { get; set; }
        public bool DisableEnable_ShowSamAccountName { get; set; }
        public bool DisableEnable_ShowUPN { get; set; }
        public List<Template> DisableEnable_GroupsForList { get; set; } = new List<Template>();
        public string DisableEnable_GroupsForSQLStr { get; set; } = "";
        public string[] Internet_Block_Groups { get; set; }
        public bool Powersave { get; set; }
        /// <summary>
        /// These exam lists start null, unlike ExamEditorGroups, which starts as an empty list.
        /// </summary>
        public List<LstItem> ExamPrinters { get; set; }
        public List<LstItem> ExamHomeDrives { get; set; }
        public List<LstItem> ExamSharedFolders { get; set; }
        public bool IsAtExam { get; set; }
        public bool Office365SharePoint { get; set;  }
        public bool Office365OneNoteNoteBook { get; set; }
        public bool GoogleDrive { get; set; }
        public List<ExamEditorGroup> ExamEditorGroups { get; set; } = new List<ExamEditorGroup>();
        public int ExamsID { get; set; } = -1;
        public bool ParkZone { get; set; }
        public bool Apcoa { get; set; }
        public bool HasParking { get; set; }
        public int NumberOfParkzoneLicenses { get; set; }
        public int NumberOfApcoaLicenses { get; set; }
        public int NumberOfParkingLicenses { get; set; }
        /// <summary>
        /// Public field created empty, so links can be added without a null check.
        /// </summary>
        public List<LinkItem> Links = new List<LinkItem>();
        public int WelcomeSettings_ID { get; set; }
        public bool GlobalAdmin { get; set; }
        public bool WelcomeAdmin { get; set; }
        public bool SmsCsvAdmin { get; set; }
        public bool ShowSmsCsvOnFrontend { get; set; }
        /// <summary>
        /// WelcomeAccepted starts true while WelcomeAccepted_IDs starts empty; the flag is not
        /// worked out from the list.
        /// </summary>
        public List<int> WelcomeAccepted_IDs { get; set; } = new List<int>();
        public bool WelcomeAccepted { get; set; } = true;

        /// <summary>
        /// Both cockpit dates start at DateTime.MinValue, which reads as no range chosen.
        /// </summary>
        public DateTime AbsenceCockPit_StartDate { get; set; } = DateTime.MinValue;
        public DateTime AbsenceCockPit_EndDate { get; set; } = DateTime.MinValue;

        public bool AbsenceStudentInfo_OnlyActiveCoursePeriod { get; set; }
        public bool AbsencePanelStudentsAllAbsence_OnlyActiveCoursePeriod { get; set; }
        public bool AbsencePanelContactStudents_OnlyActiveCoursePeriod { get; set; }
        public bool AbsencePanelStudents_ShowOnlyCurrentStudents { get; set; }
        public bool AbsenceCockPit_ShowActiveStudentsOnly { get; set; }
        public bool AbsenceCockPit_ShowCurrentEducationOnly { get; set; }

        public string AbsenceCockPit_SearchObject { get; set; } = "";
        public string AbsenceCockPit_SearchScope { get; set; } = "";

        /// <summary>
        /// These SMS options start true.
        /// </summary>
        public bool smsSendCopyChecked { get; set; } = true;
        public bool smsAllowReplyChecked { get; set; } = true;
        public bool SMSAllowUsers2DenySMS { get; set; } = true;
        public bool EmployeeSick { get; set; }
        public bool EmployeeSick_Admin { get; set; }
        public bool EmployeeSick_Statistics_Group { get; set; }
        public bool AppointmentsRenew { get; set; }
        /// <summary>
        /// Starts true, while AppointmentsRenew starts false.
        /// </summary>
        public bool AppointmentsPostBackRenew { get; set; } = true;
        /// <summary>
        /// Starts null. AbsenceObject has its own Appointments, AbsenceShowPicts and
        /// AbsenceUseAllDay, and nothing here keeps them in step with these.
        /// </summary>
        public TimetableItem[] Appointments { get; set; }
        /// <summary>
        /// Starts at 90 days.
        /// </summary>
        public int MaxDaysBack { get; set; } = 90;
        public bool AnonymousWebTimeTable { get; set; }

        /// <summary>
        /// A new AbsenceObject is created for each instance, so Absence is not null unless a caller
        /// assigns null.
        /// </summary>
        public AbsenceObject Absence { get; set; } = new AbsenceObject();

        public bool AbsenceShowPicts { get; set; }
         
        public bool AbsenceUseAllDay { get; set; }

        public bool SecretAdress { get; set; }

        /// <summary>
        /// Starts true, unlike most flags here, which start false.
        /// </summary>
        public bool FoundInUMSDB { get; set; } = true;
        public string ProfilePicture { get; set; }

        public bool StudentLevelAbsenceConfirmation { get; set; }

        #region SMS

        public string SMSAlarmCustomNumber { get; set; }
        public string SMSAlarmCustomMessage { get; set; }

        #endregion

        public string ExternalLoginID { get; set; }
        public string ExternalID { get; set; }

        public LoginFrom LoginFrom { get; set; }

        /// <summary>
        /// Marked Serializable so it can be serialized along with the outer object, which holds it
        /// in Absence.
        /// </summary>
        [Serializable]
        public class AbsenceObject
        {
            /// <summary>
            /// Public field created empty.
            /// </summary>
            public List<int> AbsenceSettingsIds = new List<int>();
            public int Protocol_Daysback { get; set; }
            public int Protocol_Daysforward { get; set; }
            public ObjectTypes selectedType { get; set; }
            public bool AbsenceShowPicts { get; set; }
            public bool AbsenceUseAllDay { get; set; }
            public TimetableItem[] Appointments { get; set; }
            /// <summary>
            /// A public field with no initializer, so it holds the default value of its type until
            /// set.
            /// </summary>
            public Absence.CalculationView AbsenceDefaultCalculationView;
            /// <summary>
            /// Lesson length starts at 45.
            /// </summary>
            public int AbsenceLessonLength { get; set; } = 45;

            /// <summary>
            /// CutoffDayOfMonth starts at 0 and UseCutoffDay at false; nothing here checks the day
            /// against a month's length.
            /// </summary>
            public int CutoffDayOfMonth { get; set; }
            public bool UseCutoffDay { get; set; }
            /// <summary>
            /// Worked out again on each read from the local date at midnight minus
            /// Protocol_Daysback days. For example, with Protocol_Daysback at 7, a read on the 10th
            /// gives the 3rd at 00:00. A negative count moves the date forward.
            /// </summary>
            public DateTime Protocol_MinDate
            {
                get
                {
                    var theDate = DateTime.Now;
                    theDate = theDate.Date;
                    return theDate.AddDays(-1 * Protocol_Daysback);
                }
                set
                {
                    // Any assignment, including one made by a serializer that sets properties,
                    // throws InvalidOperationException; change Protocol_Daysback instead.
                    throw new InvalidOperationException();
                }
            }
            /// <summary>
            /// The local date at midnight plus Protocol_Daysforward days. For example, 14 days read
            /// on the 10th gives the 24th at 00:00, and with both counts at 0 the min and max dates
            /// are the same midnight.
            /// </summary>
            public DateTime Protocol_MaxDate
            {
                get
                {
                    var theDate = DateTime.Now;
                    theDate = theDate.Date;
                    return theDate.AddDays(Protocol_Daysforward);
                }
                set
                {
                    throw new InvalidOperationException();
                }
            }

            /// <summary>
            /// A public field that starts at 0.0.
            /// </summary>
            public double WatermarkLevel;
            public int StudentReasonDaysBack { get; set; }
        }
    }
}
