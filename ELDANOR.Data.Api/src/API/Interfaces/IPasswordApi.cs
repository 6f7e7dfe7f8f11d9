/*
 * Declares fetching password settings for a language, and a reset that takes the old password and
 * the new one entered twice.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Models.Password;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to password.
    /// </summary>
    public interface IPasswordApi
    {
        Task<Settings> GetPasswordSettings(string language);

        Task PasswordReset(string language, string oldPassword, string newPassword, string repeatNewPassword);
    }
}
