using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Helpers;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.App.Authenticate;

namespace ELDANOR.Data.Api.API
{
    public class LoginApi : BaseApi, ILoginApi
    {
        public LoginApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<AppLoginItem> Authenticate(AuthenticateCommand command, string appversion = null)
        {
            // The command is serialized as its runtime type, so a BasicAuthenticateCommand carries
            // Username and Password and a TokenAuthenticateCommand carries AuthToken.
            var requestBuilder = PostJson(Routes.Login.Authenticate, command);

            // The app version is sent only when the caller gives one.
            if (appversion != null)
                requestBuilder.AddQuery(nameof(appversion), Base64UrlEncoder.Encode(appversion));

            return await ExecuteAndHandleRequest<AppLoginItem>(requestBuilder);
        }

        public async Task DeleteToken()
        {
            // No body: the token to delete is the one in the Authorization header.
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Post)
                .ResourceUri(Routes.Login.DeleteToken);

            await ExecuteAndHandleRequest(requestBuilder);
        }

        public async Task<PublicSettings> GetPublicSettings(string appversion = null)
        {
            // Not cached: these are the chosen school's settings, read before sign-in, and the
            // school may change before they are read again.
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Login.GetPublicSettings);

            if (appversion != null)
                requestBuilder.AddQuery(nameof(appversion), Base64UrlEncoder.Encode(appversion));

            return await ExecuteAndHandleRequest<PublicSettings>(requestBuilder);
        }

        public async Task<AppSettings> GetAppSettings()
        {
            // Version 2 of the settings, as WebService asked for. Not cached, because the app's
            // daily refresh reads licences and menu settings through this call.
            var requestBuilder = ApiHelper.AddEldanorVersion(new RequestBuilder()
                                               .Method(HttpMethod.Get)
                                               .ResourceUri(Routes.Login.GetAppSettings), 2);

            return await ExecuteAndHandleRequest<AppSettings>(requestBuilder);
        }
    }
}
