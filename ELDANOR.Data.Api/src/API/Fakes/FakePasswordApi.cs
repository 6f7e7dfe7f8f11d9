using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models.Password;

namespace ELDANOR.Data.Api.API.Fakes
{
    public class FakePasswordApi : IPasswordApi
    {
        /// <summary>
        /// language is ignored; the policy text is always the same Danish string.
        /// </summary>
        public Task<Settings> GetPasswordSettings(string language)
        {
            return Task.FromResult(
                JsonConvert.DeserializeObject<Settings>("{\"ResetPasswordPolicyDescription\":\"Dit nye kodeord skal være min. 6 tegn langt\"}"));
        }

        /// <summary>
        /// Always completes successfully, with no check that the new passwords match or meet the
        /// policy.
        /// </summary>
        public Task PasswordReset(string language, string oldPassword, string newPassword, string repeatNewPassword)
        {
            return Task.CompletedTask;
        }
    }
}
