using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensibility;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;

namespace ELDANOR.App.Core.Services
{
    /// <summary>
    /// Signs the user in with Microsoft (Azure AD) through MSAL, for schools whose public settings
    /// say they sign in that way, and hands the access token to the school.
    /// </summary>
    public class AzureAuthService : IAzureAuthService
    {
        private static readonly string[] Scopes = { "User.Read" };
        private IPublicClientApplication client;

        /// <summary>
        /// The window MSAL shows its sign-in in; the platform sets it.
        /// </summary>
        public static Func<object> ParentWindow { get; set; }

        /// <summary>
        /// How MSAL reaches the identity platform and shows its sign-in, when the platform hands in
        /// its own; unset, MSAL uses its defaults (the network and the system browser).
        /// </summary>
        public static IMsalHttpClientFactory HttpClientFactory { get; set; }
        public static ICustomWebUi WebUi { get; set; }

        /// <summary>
        /// The app's registration in Azure AD. This build names none, so until one is set a
        /// Microsoft sign-in gives no token.
        /// </summary>
        public static string ClientId { get; set; }

        /// <summary>
        /// Returns the access token, from the cache when the signed-in account still has one, or
        /// null when the sign-in is cancelled or fails.
        /// </summary>
        public async Task<string> SignInAsync()
        {
            if (string.IsNullOrEmpty(ClientId))
                return null;

            client = client ?? PublicClientApplicationBuilder.Create(ClientId)
                .WithRedirectUri($"msal{ClientId}://auth")
                .WithHttpClientFactory(HttpClientFactory)
                .Build();
            try
            {
                var account = (await client.GetAccountsAsync()).FirstOrDefault();
                try
                {
                    return (await client.AcquireTokenSilent(Scopes, account).ExecuteAsync()).AccessToken;
                }
                catch (MsalUiRequiredException)
                {
                    var interactive = client.AcquireTokenInteractive(Scopes)
                        .WithParentActivityOrWindow(ParentWindow?.Invoke());
                    return (await (WebUi == null ? interactive : interactive.WithCustomWebUi(WebUi))
                        .ExecuteAsync()).AccessToken;
                }
            }
            catch (MsalException e)
            {
                EldanorApp.LogException(e);
                return null;
            }
        }

        public async Task<bool> SignOutAsync()
        {
            if (client == null)
                return true;

            foreach (var account in await client.GetAccountsAsync())
                await client.RemoveAsync(account);
            return true;
        }
    }
}
