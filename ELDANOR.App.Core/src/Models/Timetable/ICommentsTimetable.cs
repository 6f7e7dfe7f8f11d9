/*
 * Timetable entry with read-only comments and a way to refresh them.
 */
namespace ELDANOR.App.Core.Models.Timetable
{
    public interface ICommentsTimetable : IGetTimetable
    {
        string Comments { get; }

        bool HasComments {get;}
        void RefreshComments();
    }
}
