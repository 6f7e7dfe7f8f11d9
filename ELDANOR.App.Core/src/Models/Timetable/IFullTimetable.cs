/*
 * Combines the absence, homework and comments views and adds a settable Verified flag.
 */
namespace ELDANOR.App.Core.Models.Timetable
{
    public interface IFullTimetable : IAbsenceTimetable, IHomeworkTimetable, ICommentsTimetable
    {
        bool Verified { get; set; }
    }
}
