/*
 * Declares the sign-in contract: credential or token authentication that reports an error code,
 * the signed-in user's role, name, login and token, license checks, logout, saving the login, and
 * swapping in a demo login API.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Resources;
using ELDANOR.Data.Api.API.Interfaces;

namespace ELDANOR.App.Core.Interfaces.Services
{
    public interface IAuthService
    {
        bool IsEmployee { get; }
        bool IsStudent { get; }
        string Username { get; }
        Login CurrentUser { get; }
        string Token { get; }

        event EventHandler AuthChanged;

        Task Initialize();

        /// <summary>
        /// Both sign-in calls report their outcome as a ELDANORExceptionCode value, not a bool.
        /// </summary>
        Task<ELDANORExceptionCode> Authenticate(string username, string password);
        Task<ELDANORExceptionCode> AuthenticateToken(string token);
        bool HasLicense(License license);

        /// <summary>
        /// fasttrack defaults to false, so a plain Logout() call takes the non-fasttrack path.
        /// </summary>
        Task Logout(bool fasttrack = false);
        void SaveLogin();

        void TriggerDemo(ILoginApi newLoginApi);
    }
}
