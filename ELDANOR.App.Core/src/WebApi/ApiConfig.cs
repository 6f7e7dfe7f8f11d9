using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Resources;

namespace ELDANOR.App.Core.WebApi
{
    /// <summary>
    /// Gives the API classes the chosen school's address and the signed-in user. The auth
    /// service is looked up on each read rather than injected, because building AuthService
    /// itself needs the login API and so this config.
    /// </summary>
    public class ApiConfig : IApiConfig
    {
        private readonly IResolver resolver;

        public ApiConfig(IResolver resolver)
        {
            this.resolver = resolver;
        }

        public string Username => resolver.Get<IAuthService>().Username;

        public string Base64Username => Base64UrlEncoder.Encode(Username);

        public string Token => resolver.Get<IAuthService>().Token;

        public string BaseUrl => GlobalConfig.Config.Uri.ToString();
    }
}
