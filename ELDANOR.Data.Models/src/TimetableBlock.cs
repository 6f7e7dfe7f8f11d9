/*
 * Record of one timetable block: its timetable id, date text, admin server, the user and time it
 * was set, and the absence registrations attached to it.
 */
using System.Collections.Generic;
using ELDANOR.Data.Models.Absence;
namespace ELDANOR.Data.Models
{
    public class TimetableBlock
    {
        public string TimeTableID { get; set; }
        public string TimeTableBlockDate { get; set; }
        public int AdminServerID { get; set; }
        public string UserName { get; set; }
        public string WhenSet { get; set; }
        /// <summary>
        /// Has no initializer, so the list is null until assigned and must be checked before
        /// iterating.
        /// </summary>
        public List<AbsenceRegistration> AbsenceRegistrations { get; set; }
    }
}
