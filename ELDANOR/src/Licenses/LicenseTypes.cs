/*
 * Assigns each licensable feature a numeric value and a Description display name. Values mix
 * explicit numbers with implicit ones, where an unnumbered member takes the previous member's
 * value plus one, so the numbers are sparse, unordered in the source, and split between a low
 * range up to 112 and a high range from 1112 to 1147.
 */
using System.ComponentModel;

namespace ELDANOR.Licenses {
  /// <summary>
  /// Members appear roughly alphabetically, not by value, so the source order tells nothing about
  /// numbering; read each explicit value and count forward from it for the implicit ones.
  /// </summary>
  public enum LicenseTypes {
    [Description("UserManagement")]
    UserManagement,
    /// <summary>
    /// UserManagement, Absence, Absence_Cards and Absence_Extended are implicit, so they take 0, 1,
    /// 2 and 3; default(LicenseTypes) is therefore UserManagement.
    /// </summary>
    [Description("Absence")]
    Absence,
    [Description("Absence Cards")]
    Absence_Cards,
    [Description("Absence Extended")]
    Absence_Extended,
    /// <summary>
    /// After Activity_Web = 80, numbering drops back to AD_Attributes = 4, and App_Basic below gets
    /// 7 from App_Absence = 6.
    /// </summary>
    [Description("ELDANOR Web")]
    Activity_Web = 80,
    [Description("AD Attributes")]
    AD_Attributes = 4,
    /// <summary>
    /// The high range, such as AddUser = 1119, is interleaved with low values, so sorting members
    /// by value gives a different order than the source.
    /// </summary>
    [Description("AddUser")]
    AddUser = 1119,
    [Description("Group folder")]
    AddUser_GroupFolders = 81,
    [Description("APCOA")]
    APCOA = 1130,
    [Description("App - Absence")]
    App_Absence = 6,
    [Description("App - Basic")]
    App_Basic,
    [Description("Axpoint")]
    Axpoint = 1132,
    [Description("Bibliomatik")]
    Bibliomatik = 8,
    [Description("Boss")]
    Boss,
    /// <summary>
    /// Boss and Buanco follow Bibliomatik = 8 implicitly, so they are 9 and 10; moving
    /// Bibliomatik's number would shift both.
    /// </summary>
    [Description("Buanco")]
    Buanco,
    [Description("Business Function descriptions")]
    Business_Function_descriptions = 82,
    [Description("Canvas")]
    Canvas = 1118,
    [Description("CasePoint")]
    CasePoint = 13,
    [Description("CSV Export")]
    CSV_Export,
    [Description("User lock")]
    Disable_Enable_Users = 83,
    [Description("edCom")]
    edCom = 1133,
    [Description("Elbek & Vejrup - Fagsystem")]
    Elbek_og_Vejrup_Fagsystem = 15,
    [Description("Elearningforce Sharepoint LMS")]
    Elearningforce,
    [Description("Elevplan")]
    Elevplan,
    [Description("Employee Sick")]
    Employee_Sick,
    [Description("Exam")]
    Exam,
    /// <summary>
    /// Exchange_calendar_rights is 20, counted from Elbek_og_Vejrup_Fagsystem = 15 through four
    /// implicit members, and its Description differs from its identifier.
    /// </summary>
    [Description("Exchange Reviewer")]
    Exchange_calendar_rights,
    [Description("Export pictures to admin systems")]
    Export_pictures_to_admin_systems = 87,
    [Description("Export user info to admin systems")]
    Export_user_info_to_admin_systems = 88,
    [Description("Fronter")]
    Fronter = 23,
    [Description("General")]
    General = 1123,
    [Description("GetStudents")]
    GetStudents = 1122,
    /// <summary>
    /// Its Description, Timetable, matches Skemabrikker below, so looking up a member by
    /// description text cannot tell the two apart.
    /// </summary>
    [Description("Timetable")]
    GetTimeTable = 1121,
    [Description("Google Apps")]
    Google_Apps = 25,
    [Description("Google Apps Drive")]
    Google_Apps_Drive,
    [Description("Google Apps WebSites")]
    Google_Apps_WebSites,
    [Description("Google Classroom")]
    Google_Classroom = 1124,
    [Description("Grades")]
    Grades = 28,
    [Description("Group folder creation")]
    GroupFolder = 89,
    [Description("Guest Users")]
    Guest_Users = 31,
    [Description("Indtast CPR")]
    Indtast_CPR = 90,
    [Description("Integra")]
    Integra = 32,
    [Description("Internet Block")]
    Internet_Block,
    [Description("IT Rules")]
    IT_Rules,
    [Description("Kiosk")]
    Kiosk,
    [Description("Links")]
    Links = 91,
    [Description("Merge Letters")]
    Merge_List_Web = 92,
    [Description("Moodle")]
    Moodle = 37,
    [Description("Moodle Cohorts")]
    Moodle_Cohorts = 1136,
    [Description("Fileserver transfer")]
    MoveUserDirs = 94,
    [Description("Multiple Users")]
    Multiple_Users = 38,
    /// <summary>
    /// Office_365 and Office_365_SharePoint follow Multiple_Users = 38 and become 39 and 40.
    /// </summary>
    [Description("Office 365")]
    Office_365,
    [Description("Office 365 SharePoint")]
    Office_365_SharePoint,
    [Description("OneNote Class Notebook")]
    OneNote_Class_Notebook = 1128,
    [Description("PaperCut")]
    PaperCut = 42,
    [Description("ParkZone")]
    ParkZone = 1116,
    [Description("PAS")]
    PAS = 43,
    [Description("Password expiration")]
    Password_expiration,
    [Description("Password Sync - Active Directory")]
    Password_Sync_Active_Directory = 47,
    [Description("Password Sync - Don't show current")]
    Password_Sync_Dont_show_current = 1114,
    [Description("Password Sync - Google Apps")]
    Password_Sync_Google_Apps = 48,
    [Description("Password Sync - Lectio")]
    Password_Sync_Lectio,
    /// <summary>
    /// Counted from Password_Sync_Google_Apps = 48, this is 50; an implicit member added after it
    /// would take 51, the value STIL_sync already holds, and the two would then be aliases.
    /// </summary>
    [Description("Password Sync - Office 365")]
    Password_Sync_Office_365,
    [Description("PCounter")]
    PCounter = 52,
    [Description("Photo booth")]
    Photo_booth = 1117,
    [Description("Powersave")]
    Powersave = 53,
    [Description("PURE")]
    PURE,
    [Description("ReIndex")]
    ReIndex,
    [Description("Password Self-service")]
    Reset_Password = 95,
    [Description("Password reset")]
    Reset_Password_4_Others = 96,
    [Description("Safeticket")]
    Safeticket = 56,
    [Description("Scyllabus")]
    Scyllabus = 1131,
    [Description("Selfie")]
    Selfie = 112,
    [Description("Timetable")]
    Skemabrikker = 97,
    [Description("Exchange Timetable blocks")]
    Skemabrikker_Exchange = 98,
    [Description("Office 365 Timetable blocks")]
    Skemabrikker_LiveAtEdu = 99,
    [Description("Skift Kodeord")]
    Skift_Kodeord = 100,
    [Description("Skolebordet")]
    Skolebordet = 57,
    /// <summary>
    /// SLI and SLS follow Skolebordet = 57 and take 58 and 59.
    /// </summary>
    [Description("SLI")]
    SLI,
    [Description("SLS")]
    SLS,
    [Description("SMS Alert")]
    SMS_Alert = 61,
    [Description("SMS Timetable")]
    SMS_Schema = 101,
    [Description("SMS Password")]
    SMS_Server_Change_Password = 102,
    [Description("SMS Subscription")]
    SMS_Subscription = 63,
    [Description("SMS")]
    SMS_Web = 103,
    [Description("SMS Webservice")]
    SMS_Webservice = 1129,
    [Description("SMS Welcome")]
    SMS_Welcome = 65,
    [Description("SSO")]
    SSO = 1126,
    [Description("Student Card")]
    Student_Card = 1115,
    [Description("Study Quiz")]
    Study_Quiz = 66,
    [Description("TimeEdit")]
    TimeEdit = 106,
    [Description("TimeTable Google Apps")]
    TimeTable_Google_Apps = 68,
    [Description("TimeTable Homework")]
    TimeTable_Homework = 1113,
    [Description("UCFMD")]
    UCFMD = 69,
    [Description("ELDANOR Cloud")]
    ELDANOR_Cloud = 107,
    [Description("ELDANOR Dashboard")]
    ELDANOR_Dashboard = 1125,
    [Description("ELDANOR Professional")]
    ELDANOR_Professional = 104,
    [Description("Office 365 ELDANOR SharePoint Portal")]
    ELDANOR_Sharepoint_Portal = 1112,
    [Description("Unik Pine Tree - DAM")]
    Unik_Pine_Tree_DAM = 72,
    [Description("UNI-C Data Provider")]
    UNI_Login_Data_Provider = 108,
    [Description("UNI-Login")]
    UNI_Sync = 109,
    [Description("UserInfo")]
    UserInfo = 75,
    [Description("Web Timetable")]
    Web_Skema = 111,
    [Description("WebUntis")]
    WebUntis = 1134,
    [Description("Webservices data export")]
    Webservices_data_export = 77,
    [Description("Welcome")]
    Welcome = 78,
    [Description("Windows Phone")]
    Windows_Phone = 1127,
    [Description("DocuNote")]
    DocuNote = 1137,
    [Description("itslearning")]
    itslearning = 1138,
    [Description("Office 365 Teams")]
    Office_365_Teams = 1139,
    [Description("City Parking")]
    CityParking = 1140,
    [Description("QR Attendance")]
    QR_Attendance = 1141,
    [Description("itslearning Timetable blocks")]
    TimetableBlocks_itslearning = 1142,
    [Description("Apple School Manager")]
    AppleSchoolManager = 1143,
    [Description("Agidon")]
    Agidon = 1144,
    /// <summary>
    /// STIL_sync fills the free value 51 between Password_Sync_Office_365 = 50 and PCounter = 52,
    /// though it is declared far from both.
    /// </summary>
    [Description("STIL Sync")]
    STIL_sync = 51,
    [Description("STIL Settings")]
    STIL_Settings = 1145,
    [Description("esas")]
    esas = 1146,
    /// <summary>
    /// Studily at 1147 is the highest value; a new member added after it without a number would
    /// take 1148.
    /// </summary>
    [Description("Studily")]
    Studily = 1147
  }
}
