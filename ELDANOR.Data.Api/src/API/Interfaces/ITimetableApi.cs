/*
 * Declares reading the timetable for a language and creating a comment, which is passed as a whole
 * TimetableItem.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Userinfo;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to timetable.
    /// </summary>
    public interface ITimetableApi
    {
        Task<TimetableItem[]> GetTimetable(string language);

        Task CreateComment(TimetableItem timetableItem);
    }
}
