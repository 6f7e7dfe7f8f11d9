using System.Threading.Tasks;
using ELDANOR.Data.Models.Lending;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to lending.
    /// </summary>
    public interface ILendingApi
    {
        /// <summary>
        /// Takes no arguments and returns every lending item in one array.
        /// </summary>
        Task<LendingItem[]> GetLending();
    }
}
