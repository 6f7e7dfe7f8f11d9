using System.Threading.Tasks;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to homework.
    /// </summary>
    public interface IHomeworkApi
    {
        Task<TimetableItem[]> GetHomework(string language);

        /// <summary>
        /// Takes the same TimetableItem type that GetHomework returns.
        /// </summary>
        Task UpdateHomework(TimetableItem timetableItem);
    }
}
