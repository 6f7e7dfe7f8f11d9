/*
 * Reads and updates the signed-in user's profile through the UserInfo routes, using BaseApi to
 * execute requests and handle their responses. Reads build GET requests, and writes build POST
 * requests stamped with version 2 through ApiHelper.AddEldanorVersion. The course list accepts two
 * JSON shapes and converts the older one, which has string dates, into the current type. The
 * settings request is passed as a delegate to BaseApi's FetchFromCacheOrExecute, together with the
 * injected file manager and the file name "UserinfoSettings.JSON".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using Newtonsoft.Json;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Helpers;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Userinfo;

namespace ELDANOR.Data.Api.API
{
    public class UserInfoApi : BaseApi, IUserInfoApi
    {
        /// <summary>
        /// Held only so it can be handed to FetchFromCacheOrExecute in GetUserInfoSettings.
        /// </summary>
        private readonly IFileManager fileManager;

        public UserInfoApi(IApiConfig config, ILogger logger, IFileManager fileManager): base(config,logger)
        {
            this.fileManager = fileManager;
        }

        public async Task<UserInfoItem> GetUserInfo()
        {
            // Fills "{username}" in "api/UserInfo/GetUserInfo/{username}" with
            // config.Base64Username.
            var requestBuilder = new RequestBuilder()
                                 .Method(HttpMethod.Get)
                                 .ResourceUri(Routes.UserInfo.GetUserInfo)
                                 .AddUriSegment("username", config.Base64Username);

            return await ExecuteAndHandleRequest<UserInfoItem>(requestBuilder);


        }

        /// <summary>
        /// Hent ut kurser
        /// </summary>
        public async Task<UserinfoCourse[]> GetUserCourses()
        {
            var requestBuilder = new RequestBuilder()
                                 .Method(HttpMethod.Get)
                                 .ResourceUri(Routes.UserInfo.GetUserCourses);

            // Reads the raw body as a string instead of deserializing it as a type, so the same
            // text can be parsed a second time as the older shape if the first parse fails.
            var json = await (await this.ExecuteAndHandleRequest(requestBuilder)).Content.ReadAsStringAsync();

            try
            {
                // A JSON body of "null" yields null here, whereas the fallback path turns a null
                // result into an empty array.
                return JsonConvert.DeserializeObject<UserinfoCourse[]>(json);
            }
            catch (JsonReaderException)
            {
                // Only JsonReaderException is caught, such as when a date string cannot be read as
                // a DateTime; any other exception propagates to the caller.
                var courses = new List<UserinfoCourse>();
                foreach (var c in JsonConvert.DeserializeObject<UserinfoCourseOld[]>(json) ?? new UserinfoCourseOld[0])
                {
                    // TryParse uses the current culture; a date that fails to parse becomes null
                    // instead of an error, so a course with StartDate "n/a" is kept with no start
                    // date.
                    var isStartDate = DateTime.TryParse(c.StartDate, out var startDate);
                    var isEndDate = DateTime.TryParse(c.EndDate, out var endDate);

                    courses.Add(new UserinfoCourse
                    {
                        Activity = c.Activity,
                        Description = c.Description,
                        StartDate = isStartDate ? (DateTime?) startDate : null,
                        EndDate = isEndDate ? (DateTime?) endDate : null
                    });
                }

                return courses.ToArray();
            }
        }

        /// <summary>
        /// Henter brukerens UserinfoSettings for å klare å hente ut labler og titler som kan ha endret seg
        /// </summary>
        public async Task<UserInfoSettings> GetUserInfoSettings()
        {
           // The name "UserinfoSettings.JSON" and the file manager go to BaseApi's
           // FetchFromCacheOrExecute along with the request delegate below.
           return await FetchFromCacheOrExecute<UserInfoSettings>(fileManager, "UserinfoSettings.JSON", async () =>
           {
               var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.UserInfo.GetUserInfoSettings);

               return await ExecuteAndHandleRequest<UserInfoSettings>(requestBuilder);

           });
        }


        /// <summary>
        /// Post oppdatert info til Userinfo
        /// </summary>
        public async Task UpdateUserInfo(UpdateUserInfoCommand item)
        {
            // Serialized with Newtonsoft's default settings; StringContent then sends it as UTF-8
            // text/plain.
            var serialized = JsonConvert.SerializeObject(item);
            // The version marker is added to the builder before the content is attached.
            var requestBuilder = ApiHelper.AddEldanorVersion(new RequestBuilder()
                                               .Method(HttpMethod.Post)
                                               .ResourceUri(Routes.UserInfo.UpdateUserInfo), 2)
                                               .Content(new StringContent(serialized));

            await this.ExecuteAndHandleRequest(requestBuilder);
        }

        /// <summary>
        /// Post /Update userImage
        /// </summary>
        public async Task UpdateUserImage(byte[] imageBytes)
        {
            var requestBuilder = ApiHelper.AddEldanorVersion(new RequestBuilder()
                                               .Method(HttpMethod.Post)
                                               .ResourceUri(Routes.UserInfo.UpdateUserImage), 2)
                                          .Content(new MultipartFormDataContent { { new StreamContent(new MemoryStream(imageBytes)), "profilepicture", "profilepicture.jpg" } });

            await this.ExecuteAndHandleRequest(requestBuilder);
        }

        /// <summary>
        /// Post /DeletePendImage
        /// </summary>
        public async Task DeletePendImage()
        {
            // A POST with no body; only the route and the version marker go out.
            var requestBuilder = ApiHelper.AddEldanorVersion(new RequestBuilder()
                                               .Method(HttpMethod.Post)
                                               .ResourceUri(Routes.UserInfo.DeleteUserPending), 2);

            await this.ExecuteAndHandleRequest(requestBuilder);


        }

        /// <summary>
        /// Matches the older course JSON, in which dates are strings; it is used only by the
        /// fallback parse in GetUserCourses.
        /// </summary>
        private class UserinfoCourseOld
        {
            public string Activity { get; set; }
            public string Description { get; set; }
            public string StartDate { get; set; }
            public string EndDate { get; set; }
        }
    }
}
