/*
 * Asynchronous sign-in that returns a string and sign-out that returns a boolean.
 */
using System.Threading.Tasks;

namespace ELDANOR.App.Core.Interfaces
{
    public interface IAzureAuthService
    {
        Task<string> SignInAsync();

        Task<bool> SignOutAsync();
    }
}
