using System.Threading.Tasks;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.SchoolInformation;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to School information.
    /// </summary>
    public interface ISchoolInformationApi
    {
        /// <summary>
        /// Takes no arguments and returns a single information object.
        /// </summary>
        Task<SchoolInformation> GetSchoolInformation();
    }
}
