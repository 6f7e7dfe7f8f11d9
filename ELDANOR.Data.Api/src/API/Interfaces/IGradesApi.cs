using System.Threading.Tasks;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to Grades.
    /// </summary>
    public interface IGradesApi
    {
        /// <summary>
        /// Settings and grades come from separate calls, and neither takes a language.
        /// </summary>
        Task<GradeSettings> GetGradesSettings();

        Task<GradeItem[]> GetGrades();
    }
}
