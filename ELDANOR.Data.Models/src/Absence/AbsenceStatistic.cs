using System;
using System.Collections.Generic;

namespace ELDANOR.Data.Models.Absence
{
    /// <summary>
    /// This class is used in verison 1 controller, new and improved class name is AppStudentStatistics
    /// </summary>
    [Obsolete("This is used by verison 1 controller, new and improved AppStudentStatistics is version 2")]
    public class AbsenceStatistic
    {
        public int LateAbsenceCount { get; set; }
        public int IllegalAbsenceCount { get; set; }
        public int LegalAbsenceCount { get; set; }
        public int AllLessons { get; set; }
        /// <summary>
        /// Stored as given; it is not computed from the counts or AllLessons here.
        /// </summary>
        public decimal AbsencePercentage { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is never null unless set to null.
        /// </summary>
        public List<TimetableItem> ListOfRegisteredAbsence { get; set; } = new List<TimetableItem>();
    }
}
