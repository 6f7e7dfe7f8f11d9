/*
 * Lists the admin systems that feed data, tagging each with a display name and custom attributes
 * for the programs and user types it allows, plus the card registration states. The program lists
 * use only GetTimeTable, GetStudents, GetGrades and GetExams, numbers 0 to 3 of ELDANORPrograms.
 * The user type lists use only Student, Employee, GuestUser and MultipleUser. Attribute arguments
 * hold these members' numbers, so reordering those enums changes what every list here means.
 */
using System.ComponentModel;
using ELDANOR.Licenses;

namespace ELDANOR.Common
{
    /// <summary>
    /// Each member's attributes list which ELDANORPrograms and which UserTypes that admin system
    /// may feed. The numeric values are explicit, so reordering members changes nothing, but
    /// renumbering one changes what a stored value maps to.
    /// </summary>
    public enum AdminSystems
    {
        /// <summary>
        /// None has no program or user type attributes, and because it is 0 it is the value of an
        /// unset field.
        /// </summary>
        [Description("None")]
        None = 0,
        /// <summary>
        /// SIS and Easy are the only members that allow GetExams; both list all four programs for
        /// students and employees.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable, ELDANORPrograms.GetGrades, ELDANORPrograms.GetExams })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("SIS")]
        SIS = 1,

        /// <summary>
        /// Ludus and Lectio allow the same three programs, every one except GetExams.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable, ELDANORPrograms.GetGrades })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("Ludus")]
        Ludus = 2,

        /// <summary>
        /// Same lists as Ludus; Lectio also appears in ExternalPrograms, a separate enum where it
        /// is 6.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable, ELDANORPrograms.GetGrades })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("Lectio")]
        Lectio = 3,

        /// <summary>
        /// TabulexTea allows only GetStudents, while Tabulex, at 25, allows only GetTimeTable.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("TabulexTea")]
        TabulexTea = 4,

        /// <summary>
        /// Maze shares this pair of programs and both user types with FirstClassHumanEdge,
        /// Synergetic, SEQTA, UDDATA, TimaGlasid, SYSIS and KMDStudica.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("Maze")]
        Maze = 5,

        /// <summary>
        /// Active_Directory, like TabulexTea, Cases21, KMDElev, MicrosoftNavision, ITReg, UNILogin
        /// and ASV, allows GetStudents alone for students and employees.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("Active Directory")]
        Active_Directory = 6,

        /// <summary>
        /// Same lists as Active_Directory; only the number 7 and the display name differ.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("Cases21")]
        Cases21 = 7,

        /// <summary>
        /// The Description adds spaces that the member name lacks; the lists match Maze.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("First Class HumanEdge")]
        FirstClassHumanEdge = 8,

        /// <summary>
        /// Same lists as Active_Directory, at value 9.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("KMDElev")]
        KMDElev = 9,

        /// <summary>
        /// The Description spells out the name with a space; the lists match Active_Directory.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("Microsoft Navision")]
        MicrosoftNavision = 10,

        /// <summary>
        /// NemBoern, ELDANORProfessional, KMD_Delta and ELDANOREnterprise allow only employees,
        /// although the program they allow is GetStudents.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Employee })]
        [Description("NemBørn")]
        NemBoern = 11,

        /// <summary>
        /// Stads and CampusNexus allow GetStudents for students only, with no employees.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student })]

        [Description("Stads")]
        Stads = 12,


        /// <summary>
        /// EduMate allows students and timetable like Maze, but it carries no AllowedUserTypes
        /// attribute.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [Description("EduMate")]
        EduMate = 13,


        /// <summary>
        /// Same lists as Maze, at value 14.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("Synergetic")]
        Synergetic = 14,

        /// <summary>
        /// Scyllabus, TimeEdit, WebUntis and Tabulex each allow only GetTimeTable and carry no
        /// AllowedUserTypes attribute.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetTimeTable })]
        [Description("Scyllabus")]
        Scyllabus = 15,

        /// <summary>
        /// Same lists as Maze, at value 16.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("SEQTA")]
        SEQTA = 16,

        /// <summary>
        /// UDDATA matches SEQTA's two programs and two user types.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("UDDATA")]
        UDDATA = 17,


        /// <summary>
        /// Same lists as Stads: GetStudents for students only.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student })]
        [Description("CampusNexus")]
        CampusNexus = 18,

        /// <summary>
        /// Allows only GetTimeTable; ELDANORPrograms also has a TimeEdit member, a different enum
        /// whose value is 39.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetTimeTable })]
        [Description("TimeEdit")]
        TimeEdit = 19,

        /// <summary>
        /// Allows only GetTimeTable, like Scyllabus, at value 20.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetTimeTable })]
        [Description("WebUntis")]
        WebUntis = 20,

        /// <summary>
        /// esas is the only member that pairs GetStudents with GetGrades without GetTimeTable, and
        /// it allows only students; ELDANORPrograms.esas, at 47, is a separate member.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetGrades })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student })]
        [Description("esas")]
        esas = 21,

        /// <summary>
        /// Same lists as Active_Directory, at value 22.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("ITReg")]
        ITReg = 22,

        /// <summary>
        /// Allows GetStudents for employees only, the same lists as NemBoern, KMD_Delta and
        /// ELDANOREnterprise.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Employee })]
        [Description("ELDANOR Professional")]
        ELDANORProfessional = 23,

        /// <summary>
        /// Same lists as Active_Directory, at value 24.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("UNILogin")]
        UNILogin = 24,

        /// <summary>
        /// Allows only GetTimeTable, whereas TabulexTea, at 4, allows only GetStudents; there is no
        /// user types attribute.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetTimeTable })]
        [Description("Tabulex")]
        Tabulex = 25,

        /// <summary>
        /// Same lists as Maze, at value 26.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("TimaGlasid")]
        TimaGlasid = 26,

        /// <summary>
        /// Same lists as Maze, at value 27.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("SYSIS")]
        SYSIS = 27,

        /// <summary>
        /// Same lists as ELDANORProfessional: GetStudents for employees only.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Employee })]
        [Description("KMD Delta")]
        KMD_Delta = 28,

        /// <summary>
        /// Easy repeats SIS's lists exactly, with all four programs including GetExams.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable, ELDANORPrograms.GetGrades, ELDANORPrograms.GetExams })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("Easy")]
        Easy = 29,

        /// <summary>
        /// Same lists as Maze; the Description puts a space between KMD and Studica.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents, ELDANORPrograms.GetTimeTable })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("KMD Studica")]
        KMDStudica = 30,

        /// <summary>
        /// GuestUsers and MultipleUsers each allow GetStudents for a single user type of their own,
        /// not for students or employees.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.GuestUser })]
        [Description("Guest users")]
        GuestUsers = 31,

        /// <summary>
        /// This is the only member that lists MultipleUser.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.MultipleUser })]
        [Description("Multiple users")]
        MultipleUsers = 32,

        /// <summary>
        /// Same lists as ELDANORProfessional, at value 33, the second highest.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Employee })]
        [Description("ELDANOR Enterprise")]
        ELDANOREnterprise = 33,

        /// <summary>
        /// ASV is 34, the highest value; a new member needs an unused explicit number, such as 35.
        /// </summary>
        [ELDANOR.EnumAttributes.AllowedELDANORPrograms(new ELDANORPrograms[] { ELDANORPrograms.GetStudents })]
        [ELDANOR.EnumAttributes.AllowedUserTypes(new UserTypes[] { UserTypes.Student, UserTypes.Employee })]
        [Description("ASV - Amtliche Schulverwaltung")]
        ASV = 34,
    }

    /// <summary>
    /// Check-in and check-out states are numbered 1 and 2; with no zero member, an unset field
    /// holds 0, which matches neither.
    /// </summary>
    public enum CardRegistrationStatus
    {
        CheckIn = 1,
        CheckOut = 2,
    }
}
