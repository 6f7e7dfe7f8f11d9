/*
 * Lists programs and jobs, each numbered by its position because no member has an explicit value:
 * GetTimeTable is 0, GetExams is 3 and ELDANOR_AP_2014 is 49. The AdminSystems attributes keep
 * these numbers. Inserting or moving a member shifts every later value and changes what those
 * attributes and any stored number point to, so new members belong after ELDANOR_AP_2014.
 */
using System.ComponentModel;
using ELDANOR.Licenses;

namespace ELDANOR.Common
{
    /// <summary>
    /// Order is important, do not modify order
    /// </summary>
    public enum ELDANORPrograms
    {
        /// <summary>
        /// These first four, 0 to 3, are the only programs that the AdminSystems attributes list.
        /// </summary>
        GetTimeTable,
        GetStudents,
        GetGrades,
        GetExams,

        Fronter,
        Moodle,
        Absence_WritebackCheck,
        LectioUpload,
        PasswordSync,
        ExportUserInfoToAdminSystemsLectio,
        ExportUserInfoToAdminSystems,
        Canvas,

        GoogleAppsDrives,
        GoogleAppsSites,
        ElearningForce,
        GetTimeTable_Attendance,
        Office365,
        Office365SharePoint,
        GoogleAppsClassrooms,

        Office365OneNoteClassNotebook,

        App,
        Web,
        BackEnd,
        Pro,
        Guardian,


        Apcoa,

        Parkzone,

        Axpoint,


        MoodleCohorts,

        SLI,

        UNISync,
        itslearning,

        Office365Teams,

        /// <summary>
        /// Only some members carry a Description; CityParking is 33.
        /// </summary>
        [Description("City Parkering")]
        CityParking,


        [Description("DocuNote")]
        DocuNote,

        [Description("edCom")]
        edCom,


        [Description("Skype")]
        Skype,

        [Description("Links")]
        Links,



        [Description("Bibliomatik")]
        Bibliomatik,

        [Description("TimeEdit")]
        TimeEdit,


        [Description("Boss")]
        Boss,

        [Description("Absence")]
        Absence,


        [Description("Safeticket")]
        Safeticket,


        [Description("StudyQuiz")]
        StudyQuiz,


        [Description("ReIndex")]
        ReIndex,


        [Description("Web TimeTable")]
        WebTimeTable,


        [Description("Export Pictures To AdminSystems")]
        ExportPicturesToAdminSystems,


        [Description("Export to esas")]
        esas,

        ELDANOR_AP_2011,
        ELDANOR_AP_2014,

    }
}
