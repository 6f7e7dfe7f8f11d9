/*
 * Declares the login operations: authenticating with a command and an optional app version,
 * deleting the token, and fetching public and app settings.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.App.Authenticate;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to login.
    /// </summary>
    public interface ILoginApi
    {
        Task<AppLoginItem> Authenticate(AuthenticateCommand command, string appversion = null);

        Task DeleteToken();

        Task<PublicSettings> GetPublicSettings(string appversion=null);

        Task<AppSettings> GetAppSettings();
    }
}
