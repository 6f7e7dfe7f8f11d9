using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.Interfaces.DataManagers
{
    /// <summary>
    /// The signed-in user's timetable items that carry homework.
    /// </summary>
    public interface IHomeworkTimetableDataManager : IBaseDataManager<TimetableItem>
    {
    }
}
