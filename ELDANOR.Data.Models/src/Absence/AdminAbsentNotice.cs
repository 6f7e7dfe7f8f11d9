/*
 * Plain data holder for an absence notice: a message and an absence code applied over a StartDate
 * to EndDate span, plus audit fields, a user name and three overwrite flags.
 */
using System;

namespace ELDANOR.Data.Models.Absence
{
    public  class AdminAbsentNotice
    {
        public long ID { get; set; }
        public int SLI_ID { get; set; }
        public string Message { get; set; }
        public ELDANOR.Common.Absence.AbsenceCodes AbsenceStatus { get; set; }
        /// <summary>
        /// AbsenceStatusName is stored separately from AbsenceStatus, and nothing here keeps the
        /// two in step.
        /// </summary>
        public string AbsenceStatusName { get; set; }
        /// <summary>
        /// StartDate and EndDate are DateTime without an offset, unlike the DateTimeOffset audit
        /// times below.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTimeOffset LastUpdated { get; set; }
        public string UpdatedBy { get; set; }
        public string createdBy { get; set; }
        public DateTimeOffset WhenCreated { get; set; }
        public bool OverwriteStudentReason { get; set; }
        public bool OverwriteManual { get; set; }
        public bool OverwriteAutomatic { get; set; }
        public string UserName { get; set; }
    }
}
