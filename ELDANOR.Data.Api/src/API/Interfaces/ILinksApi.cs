using System.Threading.Tasks;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to links.
    /// </summary>
    public interface ILinksApi
    {
        /// <summary>
        /// Takes no arguments and returns all links in one array.
        /// </summary>
        Task<LinkItem[]> GetLinks();
    }
}
