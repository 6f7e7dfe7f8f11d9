using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.Interfaces.DataManagers
{
    /// <summary>
    /// The signed-in user's schedule timetable items.
    /// </summary>
    public interface IScheduleTimetableDataManager : IBaseDataManager<TimetableItem>
    {
    }
}
