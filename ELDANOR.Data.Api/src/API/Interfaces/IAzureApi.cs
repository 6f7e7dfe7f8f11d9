using System.Threading.Tasks;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to azure.
    /// </summary>
    public interface IAzureApi
    {
        Task<AzureApi.Customer[]> GetSchoolTargets();
        
        /// <summary>
        /// Looks up one Customer by numeric id, while GetSchoolTargets returns the whole list.
        /// </summary>
        Task<AzureApi.Customer> UrlInfo(int id);
    }
}
