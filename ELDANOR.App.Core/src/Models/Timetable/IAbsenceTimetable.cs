/*
 * Timetable entry view of absence data: status, reason, icon and status visibility, edit
 * permission, subject, settings and admin notes; only the reason and icon visibility can be set.
 */
using ELDANOR.Data.Models.Absence;

namespace ELDANOR.App.Core.Models.Timetable
{
    public interface IAbsenceTimetable : IGetTimetable
    {
        AbsenceStatusEnum Status { get; }

        string AbsenceReason { get; set; }

        bool ShowAbsenceIcon { get; set; }

        bool ShowAbsenceStatus { get; }

        bool HasAbsenceReason { get; }

        bool CanEditAbsence { get; }

        string Subject { get; }

        AbsenceSettings AbsenceSettings { get; }

        string AdminTeacherNotes { get; }
    }
}
