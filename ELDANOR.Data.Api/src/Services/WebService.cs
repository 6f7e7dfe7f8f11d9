namespace ELDANOR.Data.Api.Services
{
    using Exceptions;
    using Helpers;
    using Interfaces;
    using Models;
    using Models.App;
    using Models.Parking;
    using Models.Absence;
    using Models.Sms;
    using Models.Sms.Alert;
    using Models.Settings;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Transactions;
    using static Transactions.Controllers;

    public class WebService : IWebService
    {
        private readonly IWebApi webApi;
        private readonly IFileManager fileManager;
        private readonly ILogger log;
        
        public WebService(IWebApi webApi, IFileManager fileManager, ILogger log)
        {
            this.webApi = webApi;
            this.fileManager = fileManager;
            this.log = log;
        }

        /// <summary>
        /// This doesn't require any login. Get the APP version.
        /// </summary>
        public Task<EldanorJsonResponse> GetEldanorVersion()
        {
            var service = new EldanorGetRequest(About.GetEldanorVersion);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Get generic Absence settings, not student sepcific, currently fixed valye from a cached asset. Handles Version 1
        /// </summary>
        /// <param name="language">Language used in the labels, e.g. swedish or sv-SE</param>
        public Task<EldanorJsonResponse> GetAbsenceSettings(string language)
        {
            // Cached under one file name for every language, so the first language fetched in a
            // day is returned for all later calls that day.
            return this.FetchFromCacheOrExecute("AbsenceSettings.JSON", () =>
            {
                var service = new EldanorGetRequest(Absence.GetAbsenceSettings)
                {
                    Payload = new PayloadData { UrlParameters = { new UrlParameter("language", language) } }
                };
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Get the absence schedule for the current week. Handles Version 1
        /// </summary>
        /// <param name="language">Language used in the labels, e.g. svenska or sv-SE</param>
        public Task<EldanorJsonResponse> GetAbsenceTimetable(string language)
        {
            var service = new EldanorGetRequest(Absence.GetAbsenceTimetable)
            {
                Payload = new PayloadData { UrlParameters = { new UrlParameter("language", language) } }
            };
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Get user information for timetable id. Handles Version 1
        /// </summary>
        /// <param name="timetableId">id can be found in the timetable object</param>
        /// <param name="timetableAdminServerId">adminserver id can be found in the timetable object</param>
        public Task<EldanorJsonResponse> GetAbsenceUsersForTimetableId(string timetableId, string timetableAdminServerId)
        {
            var service = new EldanorGetRequest(Absence.GetAbsenceUsersForTimetableId)
            {
                Payload = new PayloadData
                {
                    UrlParameters = {
                        new UrlParameter("timetableid", timetableId),
                        new UrlParameter("timeTableAdminServerId", timetableAdminServerId)
                    }
                }
            };
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Set the absence status of multiple users. Handles Version 1
        /// </summary>
        /// <param name="timetableBlocks">array of items you want to update</param>
        public Task<EldanorJsonResponse> UpdateUsersAbsence(params TimetableBlock[] timetableBlocks)
        {
            var service = new EldanorPostRequest(Absence.UpdateUsersAbsence, timetableBlocks);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Get the absence for the logged-in user. Handles Versions 1 and 2
        /// </summary>
        /// <param name="language">Language used in the labels, e.g. svenska or sv-SE</param>
        /// <param name="version">Value of the X-ELDANOR-Version HTTP header that is passed in the HTTP request</param>
        public Task<EldanorJsonResponse> GetUserAbsence(string language, int version = 1)
        {
            var service = new EldanorGetRequest(Absence.GetUserAbsence, version)
            {
                Payload = new PayloadData { UrlParameters = { new UrlParameter("language", language) } }
            };
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// This creates an absence reason on the serverside. Handles Versions 1 and 2
        /// </summary>
        public Task<EldanorJsonResponse> CreateAbsenceReason(IEnumerable<TimetableItem> timetableItems)
        {
            var service = new EldanorPostRequest(Absence.CreateAbsenceReason, timetableItems.ToArray());
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> SetVerified(TimetableItem timetableItem)
        {
            var service = new EldanorPostRequest(Absence.SetVerified, timetableItem);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> CreateNote(CreateNoteCommand noteCommand)
        {
            var service = new EldanorPostRequest(Absence.CreateNote, noteCommand);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetGradesSettings()
        {
            return this.FetchFromCacheOrExecute("Settings_Grades.JSON", () =>
            {
                var service = new EldanorGetRequest(Transactions.Controllers.Grades.GetGradesSettings);
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetGrades()
        {
            var service = new EldanorGetRequest(Transactions.Controllers.Grades.GetGrades);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetHomework(string language)
        {
            var service = new EldanorGetRequest(Homework.GetHomework)
            {
                Payload = new PayloadData { UrlParameters = { new UrlParameter("language", language) } }
            };
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> UpdateHomework(TimetableItem timetableItem)
        {
            var service = new EldanorPostRequest(Homework.UpdateHomework, timetableItem);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetLinkCollection()
        {
            var service = new EldanorGetRequest(Links.GetLinkCollection);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        /// <param name="handlers">When logging in, we need to have a handler for each version to not let the user onto the app before accepting any new EULA</param>
        public async Task<EldanorRawResponse> GetLogin(params BaseHandler[] handlers)
        {
            var request = new EldanorGetRequest(Login.GetLogin);
            return await this.HandleRequest(handlers, request);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> DeleteToken()
        {
            var eldanorRequest = new EldanorPostRequest(Login.DeleteToken);
            return this.RunApiRequest(eldanorRequest);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        /// <param name="tokenId">id of the device that will be removed from allowed login. Can be found with the /GetAppTokens</param>
        public Task<EldanorJsonResponse> DeleteDevice(int tokenId)
        {
            var service = new EldanorPostRequest(Login.DeleteDevice)
            {
                Payload = new PayloadData { UrlParameters = { new UrlParameter("tokenId", tokenId.ToString(), false) } }
            };

            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetAppLicenses()
        {
            var service = new EldanorGetRequest(Login.GetAppLicenses);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetAppTokens()
        {
            var service = new EldanorGetRequest(Login.GetAppTokens);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> UpdateAppTokens(UpdateSubscriptionCommand command)
        {
            var service = new EldanorPostRequest(Settings.UpdateSubscriptions, command);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetMenuSettings()
        {
            return this.FetchFromCacheOrExecute("Settings_Menu.JSON", () =>
            {
                var service = new EldanorGetRequest(Login.GetAppMenuSettings);
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 2
        /// In version 2 we added some things. One way to differentiate them on the aap side would be to look for a key that is only in ver 2
        /// </summary>
        public Task<EldanorJsonResponse> GetAppSettings()
        {
            return this.FetchFromCacheOrExecute("Settings_App.JSON", () =>
            {
                // Always asks for version 2; the cached copy is also version 2 since the same file
                // is only written by this call.
                var service = new EldanorGetRequest(Login.GetSettings, 2);
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetPublicSettings()
        {
            return this.FetchFromCacheOrExecute("PublicSettings.JSON", () =>
            {
                var service = new EldanorGetRequest(Login.GetPublicSettings)
                {
                    IncludeUsername = false
                };
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        /// <param name="pushToken">Push-token that is going to be connected to the current bearer</param>
        public Task<EldanorJsonResponse> UpdatePushToken(string pushToken)
        {
            // The false argument is passed through to EldanorPostRequest; its meaning is defined there
            // and matches the other raw-body posts in this class.
            var service = new EldanorPostRequest(PushNotification.UpdatePushToken, pushToken, false);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> SendTestPushNotification()
        {
            var service = new EldanorPostRequest(PushNotification.SendTestPushNotification, null, false);
            return this.RunApiRequest(service);
        }
        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetNewsFeed()
        {
            var service = new EldanorGetRequest(News.GetNewsFeed);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public async Task<EldanorJsonResponse> GetNewsEntity(int newsId)
        {
            var response = await this.RunApiRequest(new EldanorGetRequest(News.GetNewsEntity)
            {
                Payload = new PayloadData { UrlParameters = { new UrlParameter("newsId", newsId.ToString(), false) } }
            });

            // A 404 for a single news item falls back to scanning the full news feed, so an item
            // still present in the feed is returned even when the entity endpoint does not know
            // it.
            if (response.HttpStatusCode == HttpStatusCode.NotFound)
            {
                var result = await this.GetNewsFeed();

                // A null or unparseable feed model yields null here and ends as NotFound.
                var item = result.GetModel<List<NewsItem>>()?.FirstOrDefault(i => i.Id == newsId);

                if (item == null)
                {
                    return new EldanorJsonResponse(ELDANORExceptionCode.NotFound, HttpStatusCode.NotFound);
                }

                // The found item is re-serialized so the caller gets the same single-item JSON
                // shape as a direct hit, with the feed call's status and version.
                return new EldanorJsonResponse(result.StatusCode, result.HttpStatusCode, Newtonsoft.Json.JsonConvert.SerializeObject(item), result.Version);
            }

            return response;
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetNewsSettings()
        {
            return this.FetchFromCacheOrExecute("Settings_News.JSON", () =>
            {
                var service = new EldanorGetRequest(News.GetNewsSettings);
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 2
        /// </summary>
        public Task<EldanorJsonResponse> GetParkingUserSettingsParkingV2()
        {
            var service = new EldanorGetRequest(Parking.GetUserSettings, 2);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        /// <returns>Returns a list of places where parking is avaliable.</returns>
        public Task<EldanorJsonResponse> GetParkingPlaces()
        {
            var service = new EldanorGetRequest(Parking.GetParkingPlaces);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> CreateParkingRegistration(Registration registration)
        {
            var service = new EldanorPostRequest(Parking.CreateParkingRegistration, registration);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> UpdateParkingRegistration(Registration registration)
        {
            var service = new EldanorPostRequest(Parking.UpdateParkingRegistration, registration);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetParkingRegistrations(Common.Parking systemType, int placeId, int adminId)
        {
            var service = new EldanorGetRequest(Parking.GetParkingRegistrations)
            {
                Payload = new PayloadData
                {
                    UrlParameters = new List<UrlParameter>
                    {
                        new UrlParameter("systemType", ((int)systemType).ToString(), false),
                        new UrlParameter("placeId", placeId.ToString(), false),
                        new UrlParameter("adminId", adminId.ToString(), false)
                    }
                }
            };

            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> DeleteParkingRegistration(Registration registration)
        {
            var service = new EldanorPostRequest(Parking.DeleteParkingRegistration, registration);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetApcoaSettings()
        {
            return this.FetchFromCacheOrExecute("Settings_Apcoa.JSON", () =>
            {
                var service = new EldanorGetRequest(Parking.GetApcoaSettings);
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetApcoaParking()
        {
            var service = new EldanorGetRequest(Parking.GetApcoaPermits);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> CreateApcoaPermit(ParkingRegistration reg)
        {
            var service = new EldanorPostRequest(Parking.CreateApcoaPermit, reg);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> DeleteApcoaPermit(List<ParkingRegistration> parkReg)
        {
            var service = new EldanorPostRequest(Parking.DeleteApcoaPermit, parkReg);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> UpdateApcoaPermit(ParkingRegistration parkReg)
        {
            var service = new EldanorPostRequest(Parking.UpdateApcoaPermit, parkReg);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetParkzoneSettings()
        {
            return this.FetchFromCacheOrExecute("Settings_Parkzone.JSON", () =>
            {
                var service = new EldanorGetRequest(Parking.GetParkzoneSettings);
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetParkzoneParking()
        {
            var service = new EldanorGetRequest(Parking.GetParkzonePermits);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> CreateParkzonePermit(ParkingRegistration parkReg)
        {
            var service = new EldanorPostRequest(Parking.CreateParkzonePermit, parkReg);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> DeleteParkzonePermit(List<ParkingRegistration> parkReg)
        {
            var service = new EldanorPostRequest(Parking.DeleteParkzonePermit, parkReg);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> UpdateParkzonePermit(ParkingRegistration parkReg)
        {
            var service = new EldanorPostRequest(Parking.UpdateParkzonePermit, parkReg);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        /// <param name="language">Language used in the labels, e.g. svenska or sv-SE</param>
        public async Task<EldanorJsonResponse> GetPasswordSettings(string language)
        {
            var request = new EldanorGetRequest(Password.GetChangePasswordSettings)
            {
                Payload = new PayloadData { UrlParameters = { new UrlParameter("language", language) } }
            };

            // Excluding username seems to work. No difference in Swagger.
            request.IncludeUsername = false;

            // The first attempt omits the username. When that result is not a success, the same
            // request object is mutated to include it and tried once more. Either attempt may be
            // served from the cache file, and a cached hit is always a success because only
            // successes are stored.
            var response = await this.FetchFromCacheOrExecute("Settings_Password.JSON", () => this.RunApiRequest(request));

            // IsSuccessful counts Success, SuccessCreated and Accepted as success, so a WarningNoContent
            // reply also triggers the second attempt.
            if (!IsSuccessful(response.StatusCode))
            {
                request.IncludeUsername = true;

                response = await this.FetchFromCacheOrExecute("Settings_Password.JSON", () => this.RunApiRequest(request));
            }

            return response;
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        /// <param name="language">Language used in the labels, e.g. svenska or sv-SE</param>
        /// <param name="oldPassword">The current password</param>
        /// <param name="newPassword">What to change the password to</param>
        /// <param name="repeatNewPassword">Has to match the newPassword parameter</param>
        public Task<EldanorJsonResponse> PasswordReset(string language, string oldPassword, string newPassword, string repeatNewPassword)
        {
            var service = new EldanorPostRequest(Password.ChangePassword)
            {
                Payload = new PayloadData
                {
                    Body = Newtonsoft.Json.JsonConvert.SerializeObject(new { oldPassword, newPassword, repeatNewPassword }),
                    UrlParameters = {
                        new UrlParameter("language", language) }
                }
            };

            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetTimetableSettings()
        {
            return this.FetchFromCacheOrExecute("Settings_Timetable.JSON", () =>
            {
                var service = new EldanorGetRequest(Timetable.GetTimetableSettings);
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        /// <param name="language">Language used in the labels, e.g. svenska or sv-SE</param>
        public Task<EldanorJsonResponse> GetTimetable(string language)
        {
            var service = new EldanorGetRequest(Timetable.GetTimetable)
            {
                Payload = new PayloadData { UrlParameters = { new UrlParameter("language", language) } }
            };
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        /// <param name="item">timetableItem</param>
        public Task<EldanorJsonResponse> CreateComment(TimetableItem item)
        {
            var service = new EldanorPostRequest(Timetable.UpdateComment, item);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetUserInfo()
        {
            var service = new EldanorGetRequest(Userinfo.GetUserinfo);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetUserInfoSettings()
        {
            return this.FetchFromCacheOrExecute("UserinfoSettings.JSON", () =>
            {
                var service = new EldanorGetRequest(Userinfo.GetUserinfoSettings);
                return this.RunApiRequest(service);
            });
        }

        /// <summary>
        /// Handles Version 1
        /// </summary>
        public Task<EldanorJsonResponse> GetUserCourses()
        {
            var service = new EldanorGetRequest(Userinfo.GetUserCourses);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Handles Version 2
        /// </summary>
        public Task<EldanorJsonResponse> UpdateUserInfo(UserInfoItem userInfoItem)
        {
            var service = new EldanorPostRequest(Userinfo.UpdateUserInfo, userInfoItem);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// This is a workaround because parameters with streams is not working with Swashbuckle.
        /// </summary>
        public Task<EldanorJsonResponse> UpdateUserImage(byte[] imageBytes)
        {
            var service = new EldanorPostRequest(Userinfo.UpdateUserImage, imageBytes, false);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// This is for getting the signed Student card UR, not the image.
        /// Returns as pure string.
        /// </summary>
        public Task<EldanorJsonResponse> GetStudentCard()
        {
            var service = new EldanorGetRequest(MemberCard.GetStudentCard);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetEmployeeCard()
        {
            var service = new EldanorGetRequest(MemberCard.GetEmployeeCard);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> SubmitCallInSick(AbsenceCallInSick payload)
        {
            var service = new EldanorPostRequest(Absence.StudentCallInSick, payload);
            return this.RunApiRequest(service);
        }


        /// <summary>
        /// Only dallefen has acces to SMS service. 
        /// </summary>
        public Task<EldanorJsonResponse> GetActiveAlerts()
        {
            var service = new EldanorGetRequest(SmsAlert.GetActiveAlerts);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Only dallefen has acces to SMS service.
        /// </summary>
        public Task<EldanorJsonResponse> GetSmsAlertSettings()
        {
            var service = new EldanorGetRequest(SmsAlert.GetSmsAlertSettings);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Only dallefen has acces to SMS service.
        /// </summary>
        public Task<EldanorJsonResponse> SendSmsAlert(SmsAlertTemplateItem alert)
        {
            var service = new EldanorPostRequest(SmsAlert.SendSmsAlert, alert);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetSchoolInformation()
        {
            var service = new EldanorGetRequest(SchoolInformation.GetSchoolInformation);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Not in use at the moment.
        /// </summary>
        public Task<EldanorJsonResponse> GetLending()
        {
            var service = new EldanorGetRequest(Transactions.Controllers.Lending.GetLending);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Not in use at the moment.
        /// </summary>
        public Task<EldanorJsonResponse> GetUsersByActivities(string[] activities)
        {
            var service = new EldanorGetRequest(Transactions.Controllers.Sms.GetUsersByActivities)
            {
                Payload = new PayloadData { UrlParameters = { new UrlParameter("activities", Newtonsoft.Json.JsonConvert.SerializeObject(activities)) } }
            };
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> SendSmsTextMessage(SmsSendItem item, string language)
        {
            var service = new EldanorPostRequest(Transactions.Controllers.Sms.SendSms, item)
            {
                IncludeUsername = false,
                Payload =
                {
                    UrlParameters = new List<UrlParameter> { new UrlParameter("language", language) }
                }
            };
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetSmsTemplates()
        {
            var service = new EldanorGetRequest(Transactions.Controllers.Sms.GetSmsTemplates);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetSmsLog()
        {
            var service = new EldanorGetRequest(Transactions.Controllers.Sms.GetSmsLog);
            return this.RunApiRequest(service);
        }

        public Task<EldanorJsonResponse> GetVouchers()
        {
            var service = new EldanorGetRequest(Vouchers.GetVouchers);
            return this.RunApiRequest(service);
        }

        /// <summary>
        /// Runs the request and logs an anomaly when the result is not successful.
        /// </summary>
        public async Task<EldanorJsonResponse> RunApiRequest(EldanorRawRequest request, [CallerMemberName] string callerMethod = null)
        {
            // Every request goes through here; non-successful results are logged with method, URI,
            // HTTP status and raw body, then still returned to the caller unchanged.
            var response = await this.webApi.RunRequest(request);

            var result = WebserviceResult(response.JsonResponse, response.StatusCode, response.Version);

            if (!result.StatusCode.IsSuccessful())
            {
                // Only GET and POST request types are recognized; any other subclass is logged as
                // "N/A".
                var method = request switch
                {
                    EldanorGetRequest get => "GET",
                    EldanorPostRequest post => "POST",
                    _ => null
                };

                var ctx = new Dictionary<string, string>
                {
                    { "Method", method ?? "N/A" },
                    { "Resource URI", request.ResourceUrl?.ToString() ?? "N/A" },
                    { "Response HTTP", $"{(int)response.StatusCode} {response.StatusCode:G}" },
                    { "Response JSON", response.JsonResponse }
                };
                this.log.LogAnomaly(ctx);
            }
            return result;
        }

        /// <summary>
        /// Will handle versioned replies.
        /// </summary>
        private async Task<EldanorRawResponse> HandleRequest(BaseHandler[] handlers, EldanorRawRequest request)
        {
            // Any() throws on a null array, so a caller passing null gets ArgumentNullException
            // rather than this message. An empty params call reaches this throw.
            if (!handlers.Any())
            {
                throw new System.InvalidOperationException("You must provide handlers when running Versioned requests.");
            }

            // Handlers are sorted by Version so that Last() below picks the highest one. Duplicate
            // versions are not rejected; FirstOrDefault later picks whichever sorts first among
            // equals.
            handlers = handlers.OrderBy(h => h.Version).ToArray();

            // Assume latest version
            var handler = handlers.Last();
            request.XUMSVersion = handler.Version;
            request.Payload = handler.Payload;

            var res = await this.webApi.RunRequest(request);


            // A 505 reply names the one version the server accepts; the request is retried once
            // with the matching handler's payload and version. A second 505 throws, and no
            // matching handler throws VersionNotSupportedException, so callers of GetLogin must
            // expect both exceptions.
            if (res.StatusCode == HttpStatusCode.HttpVersionNotSupported)
            {
                var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<VersionNotSupportedResponse>(res.JsonResponse);

                // Find a handler corresponding to the supported version.
                var supported = handlers.FirstOrDefault(h => h.Version == reply.SupportedVersion);

                if (supported != null)
                {
                    // Re-try previous request, with overrides from new handler
                    request.Payload = supported.Payload;
                    request.XUMSVersion = supported.Version;

                    res = await this.webApi.RunRequest(request);

                    // If still not supported, then that's bad
                    if (res.StatusCode == HttpStatusCode.HttpVersionNotSupported)
                    {
                        throw new System.InvalidOperationException($"Give me the correct version the first time! (╯°□°)╯︵ ┻━┻");
                    }

                    await supported.HandleResponse(res);

                    return WebserviceResult(res.JsonResponse, res.StatusCode, res.Version);
                }
                else
                {
                    throw new VersionNotSupportedException(reply.SupportedVersion, request.ResourceUrl);
                }
            }

            // This happens when versions dont align. Try to find a handler for the version we got.
            switch (res.StatusCode)
            {
                case HttpStatusCode.OK:
                case HttpStatusCode.Created:
                case HttpStatusCode.Accepted:
                case HttpStatusCode.NoContent:
                case HttpStatusCode.ResetContent:
                case HttpStatusCode.PartialContent:
                case HttpStatusCode.Ambiguous:
                case HttpStatusCode.BadGateway:
                    // The server may answer with a different version than was asked for; the reply
                    // is then routed to the handler for that version. If none exists, a 505-coded
                    // result is returned without running any handler.
                    if (res.Version != handler.Version)
                    {
                        handler = handlers.FirstOrDefault(h => h.Version == res.Version);

                        // No handler for this version.
                        if (handler == null)
                        {
                            return new EldanorJsonResponse(ELDANORExceptionCode.VersionNotSupported, HttpStatusCode.HttpVersionNotSupported, $"No handler for version {res.Version}");
                        }

                        // This branch sits inside a case that only matches success codes,
                        // Ambiguous and BadGateway, so the status can never be BadRequest or
                        // InternalServerError here and the retry below is never reached.
                        if (res.StatusCode == HttpStatusCode.BadRequest || res.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            // This error occurs when the api has not found a handler for our request. try again...
                            request.XUMSVersion = handler.Version;
                            request.Payload = handler.Payload;

                            res = await this.webApi.RunRequest(request);
                        }
                    }

                    // Only the handler whose version matches the reply is given the response, so a
                    // reply with a different payload shape is not parsed by the wrong handler.
                    await handler.HandleResponse(res);

                    break;
                // Error replies carrying a nonzero Code in their JSON keep that server code as the
                // result; otherwise the status is mapped normally with version forced to 1, since
                // the reply version is not used for errors.
                default:
                    if (!string.IsNullOrEmpty(res.JsonResponse))
                    {
                        // A non-JSON error body makes DeserializeObject throw here; nothing in
                        // this method catches it.
                        var err = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorCode>(res.JsonResponse);
                        if (err != null && err.Code != 0)
                        {
                            return new EldanorJsonResponse((ELDANORExceptionCode)err.Code, res.StatusCode, res.JsonResponse);
                        }
                    }
                    // Version 1 is passed regardless of the version the server reported for this
                    // error reply.
                    return WebserviceResult(res.JsonResponse, res.StatusCode, 1);
            }

            return WebserviceResult(res.JsonResponse, res.StatusCode, res.Version);
        }

        #region Helpers
        /// <summary>
        /// Will look for a cached settings string containing the specific filePath cached for today. 
        /// If it exists, a JsonResponse will be generated with it and returned. 
        /// Otherwise, we use the operation handed to us to get fresh settings from the server. 
        /// The result of this operation will have its response included in the returned JsonResponse.
        /// If the code was successful, the new operation JsonResult will be cached.
        /// </summary>
        /// <param name="filePath">File name and optionally directory path. Example: "Settings_Menu.JSON"</param>
        /// <param name="operation">Operation to complete if cached data doesn't exist.</param>
        /// <param name="forceFetch">This will decide if the operation is completed instead of checking for cached data. Default is false.</param>
        private async Task<EldanorJsonResponse> FetchFromCacheOrExecute(string filePath, System.Func<Task<EldanorJsonResponse>> operation, bool forceFetch = false)
        {
            // The cache is checked first unless forceFetch is set; all callers here use the
            // default, so settings are refetched at most once per calendar day per file.
            if (!forceFetch)
            {
                // Get settings from cache
                var cachedSettings = await SettingsCache.Fetch(this.fileManager, filePath);
                if (cachedSettings != null)
                {
                    return cachedSettings.Result;
                }
            }

            // Not cached, execute the operation.
            var response = await operation();

            // Only successful results are written, so an error reply never overwrites a good
            // cached entry and the next call retries the server.
            if (IsSuccessful(response.StatusCode))
            {
                // Cache the new settings JSON
                var cache = new SettingsCache { Date = System.DateTime.Today, Result = response };
                await this.fileManager.SaveFile(cache, filePath);
            }
            return response;
        }


        internal class SettingsCache
        {
            public System.DateTime Date { get; set; }
            public EldanorJsonResponse Result { get; set; }

            /// <summary>
            /// Returns null when the file is empty or missing, or when its saved date is not today;
            /// a stale file stays on disk and is only replaced on the next successful fetch.
            /// </summary>
            public static async Task<SettingsCache> Fetch(IFileManager fileManager, string filePath)
            {
                // get the settings JSON from cache file.
                var json = await fileManager.ReadFromFile(filePath);

                if (string.IsNullOrEmpty(json))
                {
                    return null;
                }

                // A file that does not deserialize, or a literal "null" file, is treated as missing.
                SettingsCache savedSettings;
                try
                {
                    savedSettings = Newtonsoft.Json.JsonConvert.DeserializeObject<SettingsCache>(json);
                }
                catch (Newtonsoft.Json.JsonException)
                {
                    return null;
                }

                // the settingsn was not from today and therefor we remove it from the cache
                if (savedSettings == null || savedSettings.Date.Date != System.DateTime.Today)
                {
                    return null;
                }

                return savedSettings;
            }
        }

        /// <summary>
        /// Maps an HTTP status to the app's error code. Forbidden is treated as maintenance, and
        /// ServiceUnavailable shares the NotFound code. A null result throws at the Length checks
        /// for OK and the default branch.
        /// </summary>
        public static EldanorJsonResponse WebserviceResult(string result, HttpStatusCode httpStatusCode = HttpStatusCode.OK, int version = 1)
        {
            switch (httpStatusCode)
            {
                case HttpStatusCode.Forbidden:
                    return new EldanorJsonResponse(ELDANORExceptionCode.ServerDownForMaintenance, httpStatusCode, result, version);
                case HttpStatusCode.Unauthorized:
                    return new EldanorJsonResponse(ELDANORExceptionCode.Unauthorized, httpStatusCode, result, version);
                case HttpStatusCode.NotFound:
                case HttpStatusCode.ServiceUnavailable:
                    return new EldanorJsonResponse(ELDANORExceptionCode.NotFound, httpStatusCode, result, version);
                case HttpStatusCode.InternalServerError:
                    return new EldanorJsonResponse(ELDANORExceptionCode.ServerError, httpStatusCode, result, version);
                case HttpStatusCode.BadRequest:
                    // BadRequest takes its code from the JSON body; a body that fails to parse
                    // yields UnexpectedError.
                    return new EldanorJsonResponse(GetErrorCode(result), httpStatusCode, result, version);
                case HttpStatusCode.NoContent:
                    return new EldanorJsonResponse(ELDANORExceptionCode.WarningNoContent, httpStatusCode, result, version);
                case HttpStatusCode.Created:
                    return new EldanorJsonResponse(ELDANORExceptionCode.SuccessCreated, httpStatusCode, result, version);
                case HttpStatusCode.RequestTimeout:
                    return new EldanorJsonResponse(ELDANORExceptionCode.Timeout, httpStatusCode, result, version);
                case HttpStatusCode.HttpVersionNotSupported:
                    return new EldanorJsonResponse(ELDANORExceptionCode.VersionNotSupported, httpStatusCode, result, version);
                // OK with an empty body falls to the default branch and becomes WarningNoContent
                // instead of Success.
                case HttpStatusCode.OK when result.Length > 0:
                    return new EldanorJsonResponse(ELDANORExceptionCode.Success, httpStatusCode, result, version);
                default:
                    return result.Length == 0 ? (new EldanorJsonResponse(ELDANORExceptionCode.WarningNoContent, httpStatusCode, result, version)) : new EldanorJsonResponse(ELDANORExceptionCode.UnexpectedError, httpStatusCode, result, version);
            }
        }
        private static ELDANORExceptionCode GetErrorCode(string result)
        {
            ELDANORExceptionCode declaredError;
            try
            {
                var jsonResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorCode>(result);
                // A body that deserializes to null makes this line throw, which the catch turns
                // into UnexpectedError. Any integer Code is cast even if it is not a defined
                // ELDANORExceptionCode value.
                declaredError = (ELDANORExceptionCode)jsonResult.Code;
            }
            catch (System.Exception)
            {
                declaredError = ELDANORExceptionCode.UnexpectedError;
            }

            return declaredError;
        }
        #endregion

        #region Customer URL webservice
        /// <summary>
        /// Gets the correct URL for different clients else we would need to make a NugetPackage
        /// </summary>
        public async Task<EldanorJsonResponse> UrlInfo(string id)
        {
            var service = new EldanorGetRequest($"https://appcustomersettings.example/api/GetCustomerUrl/{id}?code=YOUR_FUNCTION_KEY");
            var response = await this.webApi.RunRequest(service);
            return WebserviceResult(response.JsonResponse, response.StatusCode, response.Version);
        }
        #endregion
        /// <summary>
        /// Accepted is counted as success here, but WebserviceResult never produces Accepted, so in
        /// practice only Success and SuccessCreated pass.
        /// </summary>
        private static bool IsSuccessful(ELDANORExceptionCode code) => code == ELDANORExceptionCode.Success || code == ELDANORExceptionCode.SuccessCreated || code == ELDANORExceptionCode.Accepted;
    }
}
