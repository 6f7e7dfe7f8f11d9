/*
 * Fetches the grade settings and the user's grades from the school's server. The settings are
 * cached in a file through FetchFromCacheOrExecute, while grades are fetched on every call.
 * Failures surface as ELDANORException from BaseApi.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API
{
    public class GradesApi : BaseApi, IGradesApi
    {
        private readonly IFileManager fileManager;

        public GradesApi(IApiConfig config, ILogger logger, IFileManager fileManager)
             : base(config, logger)
        {
            this.fileManager = fileManager;
        }

        public async Task<GradeSettings> GetGradesSettings()
        {
            // The request is built inside the lambda, so it is only made when the file is empty or
            // missing. Once saved, later calls return the file's copy and never reach the server.
            return await FetchFromCacheOrExecute<GradeSettings>(fileManager, "Settings_Grades.JSON", async () =>
            {
                RequestBuilder requestBuilder = new RequestBuilder()
                    .Method(HttpMethod.Get)
                    .ResourceUri(Routes.Grades.GetGradesSettings);

                return await ExecuteAndHandleRequest<GradeSettings>(requestBuilder);
            });
        }

        /// <summary>
        /// Returns null on an empty reply body.
        /// </summary>
        public async Task<GradeItem[]> GetGrades()
        {
            RequestBuilder requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Grades.GetGrades);

            return await ExecuteAndHandleRequest<GradeItem[]>(requestBuilder);
        }
    }
}
