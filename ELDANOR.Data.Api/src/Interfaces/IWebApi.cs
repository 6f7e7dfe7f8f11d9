/*
 * Sends a raw request and asynchronously returns a web response.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Api.Transactions;

namespace ELDANOR.Data.Api.Interfaces
{
    public interface IWebApi
    {
        Task<WebResponse> RunRequest(EldanorRawRequest request);
    }
}
