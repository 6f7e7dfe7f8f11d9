/*
 * Timetable entry that can return its underlying TimetableItem data model.
 */
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.Models.Timetable
{
    public interface IGetTimetable : IBaseTimetable
    {
        TimetableItem GetTimetableItem();
    }
}
