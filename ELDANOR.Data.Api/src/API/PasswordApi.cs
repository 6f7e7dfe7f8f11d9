/*
 * Exposes the password endpoints. Settings are fetched through FetchFromCacheOrExecute under a
 * fixed file name, with a GET request as the fallback delegate. A password change posts the three
 * password fields as JSON. Query values are Base64Url-encoded before sending, and the username
 * comes from the shared config.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models.Password;

namespace ELDANOR.Data.Api.API
{
    public class PasswordApi : BaseApi, IPasswordApi
    {
        /// <summary>
        /// Only passed to FetchFromCacheOrExecute as the store for cached settings.
        /// </summary>
        private readonly IFileManager fileManager;

        public PasswordApi(IApiConfig config, ILogger logger, IFileManager fileManager)
              : base(config, logger)
        {
            this.fileManager = fileManager;
        }

        public async Task<Settings> GetPasswordSettings(string language)
        {
            // The delegate builds and sends the GET; FetchFromCacheOrExecute decides whether it
            // runs.
            return await FetchFromCacheOrExecute<Settings>(fileManager, "Settings_Password.JSON", async () =>
            {
                RequestBuilder requestBuilder = new RequestBuilder()
                     .Method(HttpMethod.Get)
                     .ResourceUri(Routes.Password.GetPasswordSettings)
                     .AddQuery("language", Base64UrlEncoder.Encode(language));

                return await ExecuteAndHandleRequest<Settings>(requestBuilder);
            });
        }

        public async Task PasswordReset(string language, string oldPassword, string newPassword, string repeatNewPassword)
        {
            // The anonymous object's property names become the JSON field names, so renaming these
            // parameters changes the payload.
            RequestBuilder requestBuilder = PostJson(Routes.Password.ChangePassword, new { oldPassword, newPassword, repeatNewPassword })
                    .AddQueries(new[]
                    {
                            new KeyValuePair<string, object>("username", Base64UrlEncoder.Encode(config.Username)),
                            new KeyValuePair<string, object>("language", Base64UrlEncoder.Encode(language)),
                    });


            // Nothing is returned; the response is handled by ExecuteAndHandleRequest.
            await ExecuteAndHandleRequest(requestBuilder);
        }
    }
}
