using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using static ELDANOR.Common.App;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.App.Authenticate;

namespace ELDANOR.Data.Api.API.Fakes
{
    /// <summary>
    /// Returns the same demo user and settings whatever is passed in; nothing is sent anywhere.
    /// </summary>
    public class FakeLoginApi : ILoginApi
    {
        /// <summary>
        /// Parsed anew on each Authenticate call, so every caller gets its own AppLoginItem. The
        /// AppSettings embedded here differ from what GetAppSettings returns: BarcodeFormat is 2
        /// here and 2048 there, and the user name and database version also differ. Code comparing
        /// the two will see a mismatch. In AppMenuSettings, SchoolInformation and SMSSend are false
        /// and every other flag is true. The token is a JWT whose payload is
        /// {"name":"demo","aud":["0","1"]}: the demo user is both employee (0) and student (1). It
        /// is signed HS256 with the key "demo" and has no expiry.
        /// </summary>
        const string LoginJson =
            "{\"Token\":\"eyJhbGciOiJIUzI1NiIsInR5cCI6IkpXVCJ9.eyJuYW1lIjoiZGVtbyIsImF1ZCI6WyIwIiwiMSJdfQ.YWnPGoUPaqs_uX5MDFykhZV1Y2R63aLroWQoMED69cQ\",\"AppSettings\":{\"AppMenuSettings\":{\"News\":true,\"Grades\":true,\"Timetable\":true,\"Homework\":true,\"YourInfo\":true,\"StudentId\":true,\"AbsenceRegistration\":true,\"YourAbsence\":true,\"Parking\":true,\"LinkCollection\":true,\"Feedback\":true,\"ResetPassword\":true,\"EmployeeId\":true,\"StudentCallInSick\":true,\"SchoolInformation\":false,\"SMSSend\":false},\"AppMenuListOrder\":[0,8,2,4,9,12,6,1,3,16,10,7,13,11,5,17,18],\"Licenses\":[2,3,1,80,4,81,1130,6,7,1132,9,1118,13,1140,1141,14,83,1137,1133,15,16,17,18,19,20,87,88,23,1122,26,27,25,1124,28,89,31,32,33,34,1138,35,91,92,1136,37,94,38,40,1139,39,1128,42,1116,43,44,47,1114,48,49,50,51,52,1117,53,54,55,96,95,56,1131,98,99,1121,58,59,61,101,102,63,103,1129,65,1126,1115,66,106,68,1113,69,104,1112,72,108,109,75,0,111,77,1134,78],\"ForceLanguage\":0,\"EldanorDataVersion\":\"\",\"EldanorVersion\":\"2.0.938\",\"DatabaseVersion\":\"19.6.7\",\"BarcodeFormat\":2,\"AbsenceCallInSickSettings\":{\"AbsenceOnTemplate\":true,\"ElevplanOnTemplate\":false,\"AbsenceSettingsId\":1,\"Description\":\"Fravær\",\"Keyword\":\"syg\",\"IgnoreMessageStart\":\"17:00\",\"IgnoreMessageEnd\":\"18:00\",\"RequireReasonOnReportAbsence\":false,\"OnlyTouchCurrentAndFuture\":false},\"UserVariables\":{\"SmsAlertLocations\":[],\"AbsenceRegisterGroup\":false,\"AbsenceAllowFutureRegistrationsGroup\":false,\"Username\":\"demo\",\"Domain\":\"umsdemo.local\",\"SchemaActive\":null,\"ShowItRule\":true,\"AcceptedItRule\":false,\"SmsSendCopyChecked\":false,\"SmsAllowReplyChecked\":false,\"HasVouchers\":true}}}";
        /// <summary>
        /// The command and appversion are ignored, so any credentials succeed.
        /// </summary>
        public Task<AppLoginItem> Authenticate(AuthenticateCommand command, string appversion = null)
        {
            return Task.FromResult(JsonConvert.DeserializeObject<AppLoginItem>(LoginJson));
        }

        /// <summary>
        /// No token is held, so there is nothing to remove.
        /// </summary>
        public Task DeleteToken()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// appversion is ignored. EldanorVersion and DatabaseVersion match the values inside LoginJson.
        /// </summary>
        public Task<PublicSettings> GetPublicSettings(string appversion = null)
        {
            return Task.FromResult(
                JsonConvert.DeserializeObject<PublicSettings>("{\"ForceLanguage\":0,\"ForceLanguageCulture\":\"\",\"EldanorDataVersion\":\"\",\"EldanorVersion\":\"2.0.938\",\"EldanorFrontendVersion\":\"2018.9.19.1\",\"DatabaseVersion\":\"19.6.7\"}"));
        }

        /// <summary>
        /// Built in code rather than from JSON, as a new object on every call. The menu order lists
        /// only five entries, and Licenses holds the single number 7.
        /// </summary>
        public Task<AppSettings> GetAppSettings()
        {
            return Task.FromResult(new AppSettings
            {
                BarcodeFormat = 2048,
                UserVariables = new UserVariablesApp
                {
                    Username = "user10001",
                    SmsAlertLocations = new List<LstItem>
                        {new LstItem {Text = "Horsens", Value = "7"}},
                    AbsenceRegisterGroup = false,
                    AbsenceAllowFutureRegistrationsGroup = false,
                    AcceptedItRule = true,
                    Domain = "vendor.example",
                    ShowItRule = true,
                    SmsAllowReplyChecked = true,
                    SmsSendCopyChecked = true
                },
                AbsenceCallInSickSettings = new AbsenceCallInSickSettings
                {
                    Description = "Call in sick",
                    AbsenceOnTemplate = true,
                    AbsenceSettingsId = 123,
                    ElevplanOnTemplate = true,
                    IgnoreMessageEnd = string.Empty,
                    IgnoreMessageStart = string.Empty,
                    OnlyTouchCurrentAndFuture = true,
                    RequireReasonOnReportAbsence = true,
                    RegisterAbsence = true,
                    RegisterSick = true
                },

                AppMenuListOrder = new List<MenuType>
                    {MenuType.News, MenuType.Timetable, MenuType.StudentCard, MenuType.Grades, MenuType.Feedback},
                DatabaseVersion = "7.39.59",
                Licenses = new List<int> {7},
                PushSettings = new AppPushSettings
                {
                    ConnectionSettings = new[]
                    {
                        new AppPushSettings.AppPushConnectionSettings
                        {
                            // One push connection with no location ids. LocationIds is an empty
                            // array, not null.
                            HubName = "umsapp",
                            ListenEndpoint =
                                "Endpoint=sb://umsapp.servicebus.windows.net/;SharedAccessKeyName=MinSkoleApp;SharedAccessKey=SHARED_ACCESS_KEY_PLACEHOLDER",
                            LocationIds = new int[0]
                        }
                    }
                }
            }

            );
        }
    }
}
