/*
 * Supplies the server URL and username, plus a hook for modifying an HttpRequestMessage.
 */
using System.Net.Http;

namespace ELDANOR.Data.Api.Interfaces
{
    public interface IWebApiConfig
    {
        string Url { get; }
        string Username { get; }
        void Modify(HttpRequestMessage msg);
    }
}
