/*
 * Serves fixed responses for the login, settings, device token, link, push and news calls of
 * IWebService. Every public method except GetLogin hands 500 and a lambda to Wait. That lambda
 * wraps one of three things in WebService.WebserviceResult: a JSON literal, an empty body, or a
 * Json.NET serialization of an object built in memory. GetLogin is the exception: it pauses for
 * 1500 ms, passes the login body to the handler with the highest Version, and returns a raw result
 * with the same text. No fields are declared here, and payload objects and dates are built again
 * on every call, so the methods need no particular call order.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using static ELDANOR.Common.App;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Transactions;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.Settings;

namespace ELDANOR.Data.Api.Services
{
    public partial class FakeWebService : IWebService
    {
        /// <summary>
        /// Returns an empty-body result for any timetableItem, including null. Because the result
        /// is built inside a lambda, WebserviceResult runs only when Wait invokes the lambda, not
        /// when UpdateHomework is entered.
        /// </summary>
        public Task<EldanorJsonResponse> UpdateHomework(TimetableItem timetableItem)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty)));
        }

        public Task<EldanorJsonResponse> GetLinkCollection()
        {
            // Four link entries as a JSON array ending in CRLF. Every entry has SortOrder 0 and
            // PictureId 0, so SortOrder does not tell them apart. System holds "CreatedFromWeb" on
            // two entries, a name on one and an empty string on the last.
            var payload = "[{\"Id\":1,\"Description\":\"Fronter\",\"LinkText\":\"Fronter Text\",\"Url\":\"http://Fronter.com\",\"Sso\":false,\"Written2WebFolder\":true,\"System\":\"Fronter\",\"Picture\":true,\"PictureId\":0,\"SortOrder\":0,\"PicturePath\":\"https://eldanor.demo.dallefen.example/LinkPictures/1.png\"},{\"Id\":9,\"Description\":\"Download Office\",\"LinkText\":\"Download Office\",\"Url\":\"http://www.office365.com/getoffice\",\"Sso\":false,\"Written2WebFolder\":true,\"System\":\"CreatedFromWeb\",\"Picture\":true,\"PictureId\":0,\"SortOrder\":0,\"PicturePath\":\"https://eldanor.demo.dallefen.example/LinkPictures/9.png\"},{\"Id\":11,\"Description\":\"dalleFen app\",\"LinkText\":\"dalleFen app\",\"Url\":\"https://itunes.apple.com/us/app/dallefen/id509830171?ls=1&mt=8\",\"Sso\":false,\"Written2WebFolder\":true,\"System\":\"\",\"Picture\":true,\"PictureId\":0,\"SortOrder\":0,\"PicturePath\":\"https://eldanor.demo.dallefen.example/LinkPictures/11.png\"},{\"Id\":12,\"Description\":\"dallefen\",\"LinkText\":\"dalleFen.example\",\"Url\":\"http://www.dallefen.example/\",\"Sso\":false,\"Written2WebFolder\":true,\"System\":\"CreatedFromWeb\",\"Picture\":true,\"PictureId\":0,\"SortOrder\":0,\"PicturePath\":\"https://eldanor.demo.dallefen.example/LinkPictures/12.png\"}]\r\n";
            // The lambda captures payload and passes it on as raw text without parsing it here, so
            // a malformed edit to the literal only shows up where the result is read.
            return Wait(500, ()=> Task.FromResult(WebService.WebserviceResult(payload)));
        }

        /// <summary>
        /// Unlike the other methods, this one does not go through Wait. It calls back into one of
        /// the handlers it is given before returning its own raw result.
        /// </summary>
        public async Task<EldanorRawResponse> GetLogin(params BaseHandler[] handlers)
        {
            // The 1.5 second pause happens before the handlers are even examined, so even a call
            // that is about to fail waits this long first.
            await Task.Delay(1500);

            // OrderBy is a stable sort, so ties keep argument order, and Last then picks the final
            // handler among those with the highest Version. With versions 2 and 1 the first
            // argument is chosen; with 1, 3, 3 the third is chosen. An empty array makes Last
            // throw InvalidOperationException. A null array makes OrderBy throw
            // ArgumentNullException. Both happen after the delay.
            var latestVersion = handlers.OrderBy(h => h.Version).Last();
            // Only the chosen handler receives the OK response with the login body and the extra
            // argument 2; handlers with lower versions get nothing. The call is awaited, so any
            // exception from HandleResponse escapes and the return below never runs.
            await latestVersion.HandleResponse(new WebResponse(System.Net.HttpStatusCode.OK, "{\"Token\":\"YOUR_JWT_TOKEN\",\"AppSettings\":{\"AppMenuSettings\":{\"News\":true,\"Grades\":true,\"Timetable\":true,\"Homework\":true,\"YourInfo\":true,\"StudentId\":true,\"AbsenceRegistration\":true,\"YourAbsence\":true,\"Parking\":true,\"LinkCollection\":true,\"Feedback\":true,\"ResetPassword\":true,\"EmployeeId\":true,\"StudentCallInSick\":true,\"SchoolInformation\":false,\"SMSSend\":false},\"AppMenuListOrder\":[0,8,2,4,9,12,6,1,3,16,10,7,13,11,5,17],\"Licenses\":[2,3,1,80,4,81,1130,6,7,1132,9,1118,13,1140,14,83,1137,1133,15,16,17,18,19,20,87,88,23,1122,26,27,25,1124,28,89,31,32,33,34,1138,35,91,92,1136,37,94,38,40,1139,39,1128,42,1116,43,44,47,1114,48,49,50,51,52,1117,53,54,55,96,95,56,1131,98,99,1121,58,59,61,101,102,63,103,1129,65,1126,1115,66,106,68,1113,69,104,1112,72,108,109,75,0,111,77,1134,78],\"ForceLanguage\":0,\"EldanorDataVersion\":\"\",\"EldanorVersion\":\"2.0.938\",\"DatabaseVersion\":\"19.6.7\",\"BarcodeFormat\":2,\"AbsenceCallInSickSettings\":{\"AbsenceOnTemplate\":true,\"ElevplanOnTemplate\":false,\"AbsenceSettingsId\":1,\"Description\":\"Fravær\",\"Keyword\":\"syg\",\"IgnoreMessageStart\":\"17:00\",\"IgnoreMessageEnd\":\"18:00\",\"RequireReasonOnReportAbsence\":false,\"OnlyTouchCurrentAndFuture\":false},\"UserVariables\":{\"SmsAlertLocations\":[],\"AbsenceRegisterGroup\":false,\"AbsenceAllowFutureRegistrationsGroup\":false,\"Username\":\"stu\",\"Domain\":\"umsdemo.local\",\"SchemaActive\":null,\"ShowItRule\":true,\"AcceptedItRule\":false,\"SmsSendCopyChecked\":false,\"SmsAllowReplyChecked\":false,\"HasVouchers\":true}}}\r\n", 2));

            // Returns the same body, status and 2 that the handler just received, so both see
            // identical text. The two literals are separate copies, and changing one without the
            // other makes the handler's data and the returned response disagree.
            return WebService.WebserviceResult("{\"Token\":\"YOUR_JWT_TOKEN\",\"AppSettings\":{\"AppMenuSettings\":{\"News\":true,\"Grades\":true,\"Timetable\":true,\"Homework\":true,\"YourInfo\":true,\"StudentId\":true,\"AbsenceRegistration\":true,\"YourAbsence\":true,\"Parking\":true,\"LinkCollection\":true,\"Feedback\":true,\"ResetPassword\":true,\"EmployeeId\":true,\"StudentCallInSick\":true,\"SchoolInformation\":false,\"SMSSend\":false},\"AppMenuListOrder\":[0,8,2,4,9,12,6,1,3,16,10,7,13,11,5,17],\"Licenses\":[2,3,1,80,4,81,1130,6,7,1132,9,1118,13,1140,14,83,1137,1133,15,16,17,18,19,20,87,88,23,1122,26,27,25,1124,28,89,31,32,33,34,1138,35,91,92,1136,37,94,38,40,1139,39,1128,42,1116,43,44,47,1114,48,49,50,51,52,1117,53,54,55,96,95,56,1131,98,99,1121,58,59,61,101,102,63,103,1129,65,1126,1115,66,106,68,1113,69,104,1112,72,108,109,75,0,111,77,1134,78],\"ForceLanguage\":0,\"EldanorDataVersion\":\"\",\"EldanorVersion\":\"2.0.938\",\"DatabaseVersion\":\"19.6.7\",\"BarcodeFormat\":2,\"AbsenceCallInSickSettings\":{\"AbsenceOnTemplate\":true,\"ElevplanOnTemplate\":false,\"AbsenceSettingsId\":1,\"Description\":\"Fravær\",\"Keyword\":\"syg\",\"IgnoreMessageStart\":\"17:00\",\"IgnoreMessageEnd\":\"18:00\",\"RequireReasonOnReportAbsence\":false,\"OnlyTouchCurrentAndFuture\":false},\"UserVariables\":{\"SmsAlertLocations\":[],\"AbsenceRegisterGroup\":false,\"AbsenceAllowFutureRegistrationsGroup\":false,\"Username\":\"stu\",\"Domain\":\"umsdemo.local\",\"SchemaActive\":null,\"ShowItRule\":true,\"AcceptedItRule\":false,\"SmsSendCopyChecked\":false,\"SmsAllowReplyChecked\":false,\"HasVouchers\":true}}}\r\n", System.Net.HttpStatusCode.OK, 2);
        }

        /// <summary>
        /// Succeeds with an empty body every time, so repeated calls behave like the first.
        /// </summary>
        public Task<EldanorJsonResponse> DeleteToken()
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty)));
        }

        /// <summary>
        /// Returns the same empty-body result for any tokenId, including ids that GetAppTokens
        /// never lists.
        /// </summary>
        public Task<EldanorJsonResponse> DeleteDevice(int tokenId)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty)));
        }

        /// <summary>
        /// Gives an empty body even though the login body carries a Licenses list, so licence data
        /// reaches callers only through login.
        /// </summary>
        public Task<EldanorJsonResponse> GetAppLicenses()
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty)));
        }

        /// <summary>
        /// Serializes a one-element AppTokenItem array, so the body is a JSON array holding a
        /// single device token.
        /// </summary>
        public Task<EldanorJsonResponse> GetAppTokens()
        {
            // Building the array happens on each call before Wait, and the lambda captures it, so
            // every call serializes its own fresh instance.
            var payload = new AppTokenItem[]
            {
                new AppTokenItem
                {
                    // ExpirationDate and LastUpdated come from DateTime.Today at call time, so the
                    // token always expires one year after today's midnight and was last updated at
                    // yesterday's midnight. DateTime.Today has Local kind, so with default
                    // Json.NET settings both values are written with the local offset.
                    Id = 1,
                    DeviceId = "device_1",
                    DeviceName = "iPhone 6S",
                    DeviceToken = "Some token",
                    DeviceType = 2,
                    ExpirationDate = DateTime.Today.AddYears(1),
                    LastUpdated = DateTime.Today.AddDays(-1),
                    PushToken = "Push token",
                    Username = "user84122",
                    SubGrades = true,
                    SubNews = true,
                    SubTimetable = true,
                    SubTimetableChanges = true,
                    SubTimetableHoursBefore = 1
                }
            };

            // SerializeObject runs inside the lambda with default settings, so the JSON text is
            // produced only when Wait invokes it.
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(JsonConvert.SerializeObject(payload))));
        }

        /// <summary>
        /// Returns the same one-token list as GetAppTokens, whatever the command holds, so a reader
        /// sees identical data before and after an update.
        /// </summary>
        public Task<EldanorJsonResponse> UpdateAppTokens(UpdateSubscriptionCommand command)
        {
            // This is a separate copy of the initializer in GetAppTokens. To keep the two
            // responses identical, edit both.
            var payload = new AppTokenItem[]
            {
                new AppTokenItem
                {
                    Id = 1,
                    DeviceId = "device_1",
                    DeviceName = "iPhone 6S",
                    DeviceToken = "Some token",
                    DeviceType = 2,
                    ExpirationDate = DateTime.Today.AddYears(1),
                    LastUpdated = DateTime.Today.AddDays(-1),
                    PushToken = "Push token",
                    Username = "user84122",
                    SubGrades = true,
                    SubNews = true,
                    SubTimetable = true,
                    SubTimetableChanges = true,
                    SubTimetableHoursBefore = 1
                }
            };

            // Serialization is deferred into the lambda here in the same way as in GetAppTokens.
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(JsonConvert.SerializeObject(payload))));
        }

        /// <summary>
        /// Returns an empty body. Menu flags appear only inside the login body's AppMenuSettings.
        /// </summary>
        public Task<EldanorJsonResponse> GetMenuSettings()
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty)));
        }

        /// <summary>
        /// Unlike login, this response is built from an AppSettings object rather than a literal,
        /// so the property names and formats in the JSON come from Json.NET serializing that type.
        /// </summary>
        public Task<EldanorJsonResponse> GetAppSettings()
        {
            // GenerateAppSettings runs on each call before Wait, so the lambda captures an
            // instance that no other call shares.
            var payload = GenerateAppSettings();

            // Serialization happens when Wait invokes the lambda, so any change made to payload
            // before then would be reflected in the body.
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(JsonConvert.SerializeObject(payload))));
        }

        /// <summary>
        /// Static helper returning a new AppSettings on every call. Properties it does not set,
        /// such as AppMenuSettings, ForceLanguage and EldanorVersion, keep whatever AppSettings
        /// gives them by default. Its values differ from the login body: BarcodeFormat is 2048
        /// against 2, DatabaseVersion is 7.39.59 against 19.6.7, and the username and domain differ
        /// too.
        /// </summary>
        private static AppSettings GenerateAppSettings()
        {
            // AppMenuListOrder names five MenuType values with Homework first, where login lists
            // sixteen numbers. Licenses holds only 7. IgnoreMessageStart and IgnoreMessageEnd are
            // empty strings instead of the clock times sent at login.
            return new AppSettings
            {
                BarcodeFormat = 2048,
                UserVariables = new UserVariablesApp
                {
                    Username = "user84122",
                    SmsAlertLocations = new System.Collections.Generic.List<LstItem>
                    {
                        new LstItem
                        {
                            // SmsAlertLocations carries a single Text/Value pair in which Value is
                            // the string "7", not a number.
                            Text = "Horsens",
                            Value = "7"
                        }
                    },
                    AbsenceRegisterGroup = false,
                    AbsenceAllowFutureRegistrationsGroup = false,
                    AcceptedItRule = true,
                    Domain = "dallefen.example",
                    HasVouchers = false,
                    ShowItRule = true,
                    SmsAllowReplyChecked = true,
                    SmsSendCopyChecked = true
                },
                AbsenceCallInSickSettings = new Models.Absence.AbsenceCallInSickSettings
                {
                    Description = "Call in sick",
                    AbsenceOnTemplate = true,
                    AbsenceSettingsId = 123,
                    ElevplanOnTemplate = true,
                    IgnoreMessageEnd = string.Empty,
                    IgnoreMessageStart = string.Empty,
                    OnlyTouchCurrentAndFuture = true,
                    RequireReasonOnReportAbsence = true
                },
                AppMenuListOrder = new System.Collections.Generic.List<MenuType>
                {
                    MenuType.Homework,
                    MenuType.News,
                    MenuType.UserInformation,
                    MenuType.Grades,
                    MenuType.Timetable
                },
                DatabaseVersion = "7.39.59",
                Licenses = new System.Collections.Generic.List<int> { 7 },
            };
        }

        /// <summary>
        /// Answers with the same fixed confirmation text for any pushToken, including null or
        /// empty. This body is plain text rather than JSON, unlike most results here.
        /// </summary>
        public Task<EldanorJsonResponse> UpdatePushToken(string pushToken)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult("push notification token has been updated")));
        }

        /// <summary>
        /// The test push succeeds with an empty body, and nothing here records that it was
        /// requested.
        /// </summary>
        public Task<EldanorJsonResponse> SendTestPushNotification()
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty)));
        }

        /// <summary>
        /// Carries ForceLanguageCulture and EldanorFrontendVersion, which the login body lacks.
        /// ForceLanguage is 0 in both.
        /// </summary>
        public Task<EldanorJsonResponse> GetPublicSettings()
        {
            // EldanorVersion and DatabaseVersion match the values in the GetLogin body, so keep them
            // aligned if either changes.
            var payload = "{\"ForceLanguage\":0,\"ForceLanguageCulture\":\"\",\"EldanorDataVersion\":\"\",\"EldanorVersion\":\"2.0.938\",\"EldanorFrontendVersion\":\"2018.9.19.1\",\"DatabaseVersion\":\"19.6.7\"}\r\n";
            // The literal ends in CRLF, like the login and link payloads.
            return Wait(500, ()=> Task.FromResult(WebService.WebserviceResult(payload)));
        }

        /// <summary>
        /// Returns a fixed feed with the same contents on every call, so no paging or refresh
        /// behaviour can be tested against it.
        /// </summary>
        public Task<EldanorJsonResponse> GetNewsFeed()
        {
            // Eleven news items in one JSON array, with no trailing CRLF unlike the other literal
            // payloads here. Each item gives its start twice: PublishStartDate as month/day/year
            // text with AM/PM, and PublishStartDateTime in ISO 8601 form without an offset, naming
            // the same moment. The first four items have EldanorAppNews false and a null
            // PublishEndDateTime; the other seven have true and a non-null end.
            var payload = "[{\"Id\":1,\"Title\":\"Vi har stort fokus på at udvikle værktøjer til at hjælpe sprogskoler i Danmark med mange af deres administrative byrder. Derfor holder vi til oktober et arrangement dedikeret til sprogskoler. Vi har især fokus på, hvordan sprogskolerne kan nedbringe fraværet og forbedre kommunikationen til kursisterne. \\n\\nDu kan se mere om Sprogcenter ELDANOR Seminaret og tilmelde dig på siden her https://www.dallefen.example/arrangementer/sprogcenter-eldanor-seminar/\\n\\nDel gerne så vi kan få alle med :) #digitaltransformation #sprogskole\",\"Description\":\"Vi har stort fokus på at udvikle værktøjer til at hjælpe sprogskoler i Danmark med mange af deres administrative byrder. Derfor holder vi til oktober et arrangement dedikeret til sprogskoler. Vi har især fokus på, hvordan sprogskolerne kan nedbringe fraværet og forbedre kommunikationen til kursisterne. \\n\\nDu kan se mere om Sprogcenter ELDANOR Seminaret og tilmelde dig på siden her https://www.dallefen.example/arrangementer/sprogcenter-eldanor-seminar/\\n\\nDel gerne så vi kan få alle med :) #digitaltransformation #sprogskole\",\"PublishStartDate\":\"9/10/2018 3:53:25 PM\",\"ImageUrl\":\"https://scontent.xx.fbcdn.net/v/t1.0-0/s130x130/41421615_2349293711765452_2112675600945643520_n.jpg?_nc_cat=0&oh=8d555ddff5f1a8d680976a0d854c1e3e&oe=5C2EB51C\",\"Link\":\"https://www.facebook.com/dallefen.dk/photos/a.636485873046253/2349293708432119/?type=3\",\"LargePictureUrl\":\"https://scontent.xx.fbcdn.net/v/t1.0-9/41421615_2349293711765452_2112675600945643520_n.jpg?_nc_cat=0&oh=2c9ca8598108a11f932f262370bd50ea&oe=5C1F6777\",\"EldanorAppNews\":false,\"PublishStartDateTime\":\"2018-09-10T15:53:25\",\"PublishEndDateTime\":null},{\"Id\":2,\"Title\":\" Vi har nu 5 udviklere, der kan kalde sig for Microsoft Certified Solutions Developer (MCSD App Builder). \\nDet betyder, at de har fået bevis på, at de har viden om, og kompetencer til at udvikle moderne mobile webapplikationer og webservices, og derudover er blevet certificeret i Windows Azure og Webservices ?\\n\\n- det fejrer vi naturligvis med en masse kage! \",\"Description\":\" Vi har nu 5 udviklere, der kan kalde sig for Microsoft Certified Solutions Developer (MCSD App Builder). \\nDet betyder, at de har fået bevis på, at de har viden om, og kompetencer til at udvikle moderne mobile webapplikationer og webservices, og derudover er blevet certificeret i Windows Azure og Webservices ?\\n\\n- det fejrer vi naturligvis med en masse kage! \",\"PublishStartDate\":\"8/23/2018 11:45:00 AM\",\"ImageUrl\":\"https://scontent.xx.fbcdn.net/v/t1.0-0/s130x130/39999680_2322524014442422_4547857848016568320_n.jpg?_nc_cat=0&oh=29e3aa7ac27fc8bf0e612ae62c3497e8&oe=5C1A8D37\",\"Link\":\"https://www.facebook.com/dallefen.dk/photos/a.636485873046253/2322524011109089/?type=3\",\"LargePictureUrl\":\"https://scontent.xx.fbcdn.net/v/t1.0-0/p180x540/39933915_2322524017775755_6525235369183543296_o.jpg?_nc_cat=0&oh=2c74b62b4fb7423c327017eebf51505a&oe=5C27E76B\",\"EldanorAppNews\":false,\"PublishStartDateTime\":\"2018-08-23T11:45:00\",\"PublishEndDateTime\":null},{\"Id\":3,\"Title\":\"Indgreb mod massivt fravær på Sprogskolen Vest\",\"Description\":\"Sprogskolen Vest går til angreb på høje fraværsprocenter, og de gør det med ELDANOR fraværsregistrering som værktøj. I første halvår af 2018 er målgruppens fravær faldet fra hhv. 34 % til 28 % og 30 % til 25 % - det er da en god start! \",\"PublishStartDate\":\"8/14/2018 9:07:05 AM\",\"ImageUrl\":\"https://external.xx.fbcdn.net/safe_image.php?d=AQAvROPkhFWQ3Dp3&w=130&h=130&url=https%3A%2F%2Fimages.hsfo.dk%2F44%2F626444_1200_0_0_100_4928_3080_2.jpg&cfs=1&_nc_hash=AQBGZROe7ei-5r3P\",\"Link\":\"https://hsfo.dk/artikel/181768\",\"LargePictureUrl\":\"https://external.xx.fbcdn.net/safe_image.php?d=AQCsNXyszJ35p5P0&url=https%3A%2F%2Fimages.hsfo.dk%2F44%2F626444_1200_0_0_100_4928_3080_2.jpg&_nc_hash=AQBjoH1-oSE89Fqd\",\"EldanorAppNews\":false,\"PublishStartDateTime\":\"2018-08-14T09:07:05\",\"PublishEndDateTime\":null},{\"Id\":4,\"Title\":\"Jonas deltager i disse dage i Microsoft Inspire i Las Vegas, hvor han får indblik i Microsofts planer for det næste år, og bliver inspireret af spændende oplæg og snakke med andre Microsoft partnere. \\nMange af de input, ideer og muligheder, der bliver præsenteret vil blive taget med i vores produktudvikling, og resten af team dalleFen er derfor spændte på, hvad Jonas har med hjem til os \\n#MSInspire\",\"Description\":\"Jonas deltager i disse dage i Microsoft Inspire i Las Vegas, hvor han får indblik i Microsofts planer for det næste år, og bliver inspireret af spændende oplæg og snakke med andre Microsoft partnere. \\nMange af de input, ideer og muligheder, der bliver præsenteret vil blive taget med i vores produktudvikling, og resten af team dalleFen er derfor spændte på, hvad Jonas har med hjem til os \\n#MSInspire\",\"PublishStartDate\":\"7/17/2018 1:02:16 PM\",\"ImageUrl\":\"https://scontent.xx.fbcdn.net/v/t1.0-0/q88/s130x130/37331112_2254036504624507_8921839008821018624_n.jpg?_nc_cat=0&oh=3248c0fd26b7a9c30aea6ed16509d715&oe=5C33EF7A\",\"Link\":\"https://www.facebook.com/dallefen.dk/photos/a.636485873046253/2254036497957841/?type=3\",\"LargePictureUrl\":\"https://scontent.xx.fbcdn.net/v/t1.0-0/q88/p180x540/37269589_2254036501291174_5752107411561250816_o.jpg?_nc_cat=0&oh=1fbc3999339ab587fa1b74959e5fda6b&oe=5C2E1EFE\",\"EldanorAppNews\":false,\"PublishStartDateTime\":\"2018-07-17T13:02:16\",\"PublishEndDateTime\":null},{\"Id\":3,\"Title\":\"dalleFen Skolen nye chef\",\"Description\":\"dalleFen Skolen byder velkommen til den nye skolechef, Jonas P. Lund. Der vil være reception den 19. april kl 12.00. Alle elever og ansatte er velkomne. \",\"PublishStartDate\":\"4/7/2014 12:00:00 AM\",\"ImageUrl\":\"\",\"Link\":\"\",\"LargePictureUrl\":\"\",\"EldanorAppNews\":true,\"PublishStartDateTime\":\"2014-04-07T00:00:00\",\"PublishEndDateTime\":\"2099-06-20T00:00:00\"},{\"Id\":13,\"Title\":\"dalleFen Skolen har fået sin egen App!\",\"Description\":\"Skemavisning, de sidste nye karakterer og nyheder fra skolen - lige ved hånden!\\r\\nEr du træt af at skulle fumle med din gamle pc eller lede efter papirlapper med dit skema?\\r\\nNu har dalleFen Skolen fået sin helt egen app, hvor du løbende vil blive opdateret og informeret om arrangementer, begivenheder og meget mere!\\r\\nDerudover behøver du ikke længere at stå i kø, for at få dine karakterer at se – de ligger også på mobilen!\\r\\nDownload den nu, direkte fra appstore!\",\"PublishStartDate\":\"4/2/2014 12:00:00 AM\",\"ImageUrl\":\"\",\"Link\":\"\",\"LargePictureUrl\":\"\",\"EldanorAppNews\":true,\"PublishStartDateTime\":\"2014-04-02T00:00:00\",\"PublishEndDateTime\":\"2099-05-02T00:00:00\"},{\"Id\":14,\"Title\":\"Ny efteruddannelse i Grafisk Design\",\"Description\":\"Professionel Mediedesigner\\r\\nUndervisningen er baseret på Adobe CS5-pakken, men vil primært beskæftige sig med InDesign, DreamWeaver, Illustrator og Photoshop.\\r\\nMålet er at få indgående kendskab til opsætning og håndtering af digitale og trykte mediers arbejdsmetoder indenfor grafik, design og kommunikation.\\r\\nKontakt Studievejleder Mette Holm for yderligere info.\",\"PublishStartDate\":\"4/2/2014 12:00:00 AM\",\"ImageUrl\":\"\",\"Link\":\"\",\"LargePictureUrl\":\"\",\"EldanorAppNews\":true,\"PublishStartDateTime\":\"2014-04-02T00:00:00\",\"PublishEndDateTime\":\"2099-05-02T00:00:00\"},{\"Id\":18,\"Title\":\"Udstilling af afgangselevernes formningsprojekter\",\"Description\":\"I år er temaet ”Natur i dit eget perspektiv” og eleverne har haft 3 uger til at forme deres endelige projekt i valgfrie materialer. Der er i alt 35 værker udstillet i aulaen fra i dag og 4 uger frem.\\r\\nStem på din favorit! \\t\\r\\nDu kan i år stemme på dit favoritværk ved at lægge en seddel i stemmeboksen ved hovedindgangen. Vinderen kåret til forældreaften og får en lille præmie.\",\"PublishStartDate\":\"4/2/2014 12:00:00 AM\",\"ImageUrl\":\"\",\"Link\":\"\",\"LargePictureUrl\":\"\",\"EldanorAppNews\":true,\"PublishStartDateTime\":\"2014-04-02T00:00:00\",\"PublishEndDateTime\":\"2099-05-02T00:00:00\"},{\"Id\":24,\"Title\":\"Nye instrumenter i musiklokalet\",\"Description\":\"Da interessen for vores bigband er vokset markant de seneste år, har skolen fået lov til at investere i to nye Selmer Altsaxofoner, en ny Epiphone Riviera Custom P93 og en ny Ben SC-TL1A. Gibraltar gulvtam på 16”!\",\"PublishStartDate\":\"4/2/2014 12:00:00 AM\",\"ImageUrl\":\"\",\"Link\":\"\",\"LargePictureUrl\":\"\",\"EldanorAppNews\":true,\"PublishStartDateTime\":\"2014-04-02T00:00:00\",\"PublishEndDateTime\":\"2099-05-02T00:00:00\"},{\"Id\":26,\"Title\":\"Skribenter til dalleFens skoleblad søges!\",\"Description\":\"Vi er i øjeblikket tre skribenter, en fotograf og en chefredaktør på skolebladet – og vi har travlt!\\r\\nEr du glad, udadvendt, nysgerrig og i besiddelse af en skarp pen, så kontakt Peter Berg fra Elevrådet eller mød op på mandag kl. 14.30 hvor vi har mandagsmøde.\",\"PublishStartDate\":\"4/2/2014 12:00:00 AM\",\"ImageUrl\":\"\",\"Link\":\"\",\"LargePictureUrl\":\"\",\"EldanorAppNews\":true,\"PublishStartDateTime\":\"2014-04-02T00:00:00\",\"PublishEndDateTime\":\"2099-05-02T00:00:00\"},{\"Id\":28,\"Title\":\"Sold til den lyse morgen!\",\"Description\":\"Fredag d. 30. marts er der igen sold for hele skolen!\\r\\nDet er 2. y’s tur til at stå for arrangementet og muligvis tjene lidt håndører til studieturen i efteråret.\\r\\nTemaet er ”Far til fire og Lille Per”, der er præmier til den bedst udklædte klasse! Så find stråhatten frem og mød op til fest!\\r\\nTilmelding til jeres klasselærer. Entré 60 kr., garderobe 20 kr., øl 15 kr. vand 12 kr. cult shaker 30 kr.\",\"PublishStartDate\":\"4/2/2014 12:00:00 AM\",\"ImageUrl\":\"\",\"Link\":\"\",\"LargePictureUrl\":\"\",\"EldanorAppNews\":true,\"PublishStartDateTime\":\"2014-04-02T00:00:00\",\"PublishEndDateTime\":\"2099-05-02T00:00:00\"}]";
            // The string goes to WebserviceResult as is; nothing here filters items by their
            // publish window.
            return Wait(500, ()=> Task.FromResult(WebService.WebserviceResult(payload)));
        }

        /// <summary>
        /// Returns the news source configuration as a one-element JSON array.
        /// </summary>
        public Task<EldanorJsonResponse> GetNewsSettings()
        {
            // DaysBack and RssFeedDownloadsId are quoted JSON strings even though they hold
            // digits, so a reader expecting numbers has to convert them.
            var payload = "[{\"FeedUrl\":\"https://graph.facebook.com/v2.6/dallefen.dk/\",\"Description\":\"dallefen 2.5\",\"DaysBack\":\"90\",\"AccessToken\":\"YOUR_APP_ID|YOUR_APP_SECRET\",\"RssFeedDownloadsId\":\"31\"}]\r\n";
            // As elsewhere, the result is created only when Wait invokes the lambda.
            return Wait(500, ()=> Task.FromResult(WebService.WebserviceResult(payload)));
        }
    }
}
