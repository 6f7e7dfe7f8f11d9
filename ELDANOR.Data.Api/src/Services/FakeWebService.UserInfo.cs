/*
 * Produces IWebService responses from data built in code, without sending any request. Most
 * members pass 500 and a factory to Wait; the factory wraps a fixed JSON string, or an empty body,
 * with WebService.WebserviceResult and a chosen status code. Some members instead serialize
 * objects with Newtonsoft.Json into the body. Homework and timetable data come from
 * FakeHomeworkApi and FakeTimetableApi. None of these members reads or writes fields, so every
 * call rebuilds its data and returns the same result as the last.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Transactions;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.Services
{
    public partial class FakeWebService : IWebService
    {
        /// <summary>
        /// Ignores the item and reports OK with an empty body, so every comment posted against this
        /// service looks successful.
        /// </summary>
        public Task<EldanorJsonResponse> CreateComment(TimetableItem item)
        {
            return Wait(500, () =>
            {
                return Task.FromResult<EldanorJsonResponse>(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK));
            });
        }

        /// <summary>
        /// Returns the same single JSON user object for every call, followed by a CRLF that is part
        /// of the string, so a parser must accept trailing whitespace.
        /// </summary>
        public Task<EldanorJsonResponse> GetUserInfo()
        {
            return Wait(500, () =>
            {
                return Task.FromResult<EldanorJsonResponse>(WebService.WebserviceResult(
                    "{\"WorkPhoneNumber\":null,\"WorkMobilePhone\":null,\"WorkMail\":null,\"MobilePhone\":\"12345677\",\"PhoneNumber\":null,\"PrivateMobilePhone\":null,\"PrivateMail\":null,\"PictureUrl\":\"https://eldanor.demo.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&returndefault=False\",\"PendingPictureUrl\":null,\"ApprovedPictureUrl\":null,\"PictureUrlSmall\":\"https://eldanor.demo.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&picturesize=wLmoQhTTH8s=&returndefault=False\",\"PictureUrlMedium\":\"https://eldanor.demo.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&picturesize=PIkOqGfN%2bMBpOenfcRMg1Q==&returndefault=False\",\"PictureUrlLarge\":\"https://eldanor.demo.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&picturesize=wIS0CojofFVpOenfcRMg1Q==&returndefault=False\",\"OtherInfo\":\"\",\"Username\":\"jsa\",\"Domain\":\"\",\"FirstName\":\"Jane\",\"LastName\":\"Sample\",\"Address\":\"Example Street 1\",\"Place\":\"\",\"ZipCode\":\"1234\",\"City\":\"Sampletown\",\"StartDate\":\"7/10/2018 12:00:00 AM\",\"StartDateTime\":\"2018-07-10T00:00:00\",\"EndDate\":\"1/26/2019 12:00:00 AM\",\"EndDateTime\":\"2019-01-26T00:00:00\",\"BirthDay\":\"100101\",\"NeverReceiveSms\":false,\"PicturePrivacySetting\":0,\"RecordType\":3,\"LanguageId\":0,\"UniLogin\":\"user0001\",\"EmployeeDegree\":\"\",\"DepartmentName\":\"Demo School\",\"CardId\":\"\",\"InternshipCategoryCode\":null,\"SchoolCommunityHomeStartDate\":\"\",\"SchoolCommunityHomeStartDateTime\":\"0001-01-01T00:00:00\",\"SchoolCommunityHomeEndDate\":\"\",\"SchoolCommunityHomeEndDateTime\":\"0001-01-01T00:00:00\",\"SchoolCommunityHomeRoomNumber\":\"\",\"VerifiedDate\":\"2018-09-20T08:44:18.7741218+02:00\"}\r\n",
                    HttpStatusCode.OK));
            });
        }

        /// <summary>
        /// Fixed edit permissions and SMS limits. A caller checking numbers against these limits
        /// accepts national numbers of exactly 8 digits, accepts international numbers of 8 to 11
        /// digits, and disallows international numbers altogether.
        /// </summary>
        public Task<EldanorJsonResponse> GetUserInfoSettings()
        {
            return Wait(500, () =>
            {
                return Task.FromResult(WebService.WebserviceResult(
                    "{\"WorkPhoneAllowEdit\":false,\"WorkMobilePhoneAllowEdit\":false,\"PhoneNumberAllowEdit\":true,\"PrivateMobilePhoneAllowEdit\":true,\"PrivateMailAllowEdit\":true,\"PicturePrivacySettingAllowEdit\":true,\"NeverReceiveSmsAllowEdit\":true,\"SmsAllowInternationalNumber\":false,\"SmsMinInternationalNumberLength\":8,\"SmsMaxInternationalNumberLength\":11,\"SmsMinNationalNumberLength\":8,\"SmsMaxNationalNumberLength\":8,\"WorkMailAllowEdit\":false,\"SelfieEnabled\":true}\r\n", HttpStatusCode.OK));
            });
        }

        /// <summary>
        /// A JSON array of five course entries. Their StartDate and EndDate are day-month-year
        /// strings without leading zeros, unlike the ISO timestamps in the user info, so the two
        /// need different parsing.
        /// </summary>
        public Task<EldanorJsonResponse> GetUserCourses()
        {
            return Wait(500, () =>
            {
                return Task.FromResult<EldanorJsonResponse>(WebService.WebserviceResult(
                    "[{\"Activity\":\"da8a\",\"Description\":\"Dansk8a\",\"StartDate\":\"10-7-2018\",\"EndDate\":\"26-1-2019\"},{\"Activity\":\"en8a\",\"Description\":\"Engelsk8a\",\"StartDate\":\"10-7-2018\",\"EndDate\":\"26-1-2019\"},{\"Activity\":\"id8a\",\"Description\":\"Idræt8a\",\"StartDate\":\"10-7-2018\",\"EndDate\":\"26-1-2019\"},{\"Activity\":\"mat8a\",\"Description\":\"Matematik8a\",\"StartDate\":\"10-7-2018\",\"EndDate\":\"26-1-2019\"},{\"Activity\":\"ty8a\",\"Description\":\"Tysk8a\",\"StartDate\":\"10-7-2018\",\"EndDate\":\"26-1-2019\"}]\r\n", HttpStatusCode.OK));
            });
        }

        /// <summary>
        /// Discards the submitted item and reports OK with an empty body, so an edit appears saved,
        /// but the next GetUserInfo still returns the unchanged fixed record.
        /// </summary>
        public Task<EldanorJsonResponse> UpdateUserInfo(UserInfoItem userInfoItem)
        {
            return Wait(500, () =>
            {
                return Task.FromResult<EldanorJsonResponse>(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK));
            });
        }

        /// <summary>
        /// The image bytes are not read or stored. The picture URLs in GetUserInfo stay the same
        /// after an upload.
        /// </summary>
        public Task<EldanorJsonResponse> UpdateUserImage(byte[] imageBytes)
        {
            return Wait(500, () =>
            {
                return Task.FromResult<EldanorJsonResponse>(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK));
            });
        }

        public Task<EldanorJsonResponse> GetSchoolInformation()
        {
            // No school information
            return Wait(500, () =>
            {
                // NotFound with an empty body sends callers down their missing-data path rather
                // than handing them an empty object to parse.
                return Task.FromResult<EldanorJsonResponse>(WebService.WebserviceResult(string.Empty, HttpStatusCode.NotFound));
            });
        }

        public Task<EldanorJsonResponse> GetLending()
        {
            return Wait(500, () =>
            {
                // NoContent with an empty body, rather than an empty JSON array, signals that no
                // lending data exists.
                return Task.FromResult<EldanorJsonResponse>(WebService.WebserviceResult(string.Empty, HttpStatusCode.NoContent));
            });
        }

        public Task<EldanorJsonResponse> GetUsersByActivities(string[] activities)
        {
            throw new NotImplementedException();
        }

        public Task<EldanorJsonResponse> SendSmsTextMessage(Models.Sms.SmsSendItem item, string language)
        {
            throw new NotImplementedException();
        }

        public Task<EldanorJsonResponse> GetSmsTemplates()
        {
            throw new NotImplementedException();
        }

        public Task<EldanorJsonResponse> GetSmsLog()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The payload is ignored. The body is an ErrorCode with Code 0 and message Success, built
        /// before Wait runs and serialized inside the factory. Unlike the neighbouring members, the
        /// response is built directly with ELDANORExceptionCode.Success instead of going through
        /// WebserviceResult.
        /// </summary>
        public Task<EldanorJsonResponse> SubmitCallInSick(Models.Absence.AbsenceCallInSick payload)
        {
            var data = new Models.ErrorCode
            {
                Code = 0,
                Message = "Success"
            };

            return Wait(500, () =>
            {
                return Task.FromResult(new EldanorJsonResponse(ELDANORExceptionCode.Success, HttpStatusCode.OK, 
                    Newtonsoft.Json.JsonConvert.SerializeObject(data)));
            });
        }

        public Task<EldanorJsonResponse> GetSmsAlertSettings()
        {
            throw new NotImplementedException();
        }

        public Task<EldanorJsonResponse> SendSmsAlert(Models.Sms.Alert.SmsAlertTemplateItem alert)
        {
            throw new NotImplementedException();
        }

        public Task<EldanorJsonResponse> UrlInfo(string id)
        {
            // Returns an already completed task, without going through Wait, so this call resolves
            // immediately.
            return Task.FromResult<EldanorJsonResponse>(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK));
        }

        /// <summary>
        /// Waits with Task.Delay(500) itself instead of calling Wait. It then returns five vouchers
        /// sharing SliId 123, EducationType, Education and Module. In each one ModuleNumber equals
        /// VoucherNumber, running from 1 to 5. The date ranges ascend and never overlap.
        /// </summary>
        public async Task<EldanorJsonResponse> GetVouchers()
        {
            await Task.Delay(500);

            var list = new[] {
                new Models.Vouchers.VoucherItem() {
                    VoucherStartDate = new DateTime(2018, 1, 10), VoucherEndDate = new DateTime(2018, 7, 5), SliId = 123, EducationType = "DU", Education = "1", Module = "Mo", ModuleNumber = 1, VoucherNumber = 1 },
                new Models.Vouchers.VoucherItem() {
                    VoucherStartDate = new DateTime(2018, 9, 6), VoucherEndDate = new DateTime(2019, 2, 1), SliId = 123, EducationType = "DU", Education = "1", Module = "Mo", ModuleNumber = 2, VoucherNumber = 2 },
                new Models.Vouchers.VoucherItem() {
                    VoucherStartDate = new DateTime(2019, 2, 2), VoucherEndDate = new DateTime(2019, 5, 30), SliId = 123, EducationType = "DU", Education = "1", Module = "Mo", ModuleNumber = 3, VoucherNumber = 3 },
                new Models.Vouchers.VoucherItem() {
                    VoucherStartDate = new DateTime(2019, 5, 31), VoucherEndDate = new DateTime(2019, 8, 28), SliId = 123, EducationType = "DU", Education = "1", Module = "Mo", ModuleNumber = 4, VoucherNumber = 4 },
                new Models.Vouchers.VoucherItem() {
                    VoucherStartDate = new DateTime(2019, 9, 3), VoucherEndDate = new DateTime(2019, 11, 14), SliId = 123, EducationType = "DU", Education = "1", Module = "Mo", ModuleNumber = 5, VoucherNumber = 5 }
            };
            // Default Newtonsoft settings write each DateTime as an ISO 8601 string with no
            // offset, because these values are of unspecified kind.
            return new EldanorJsonResponse(ELDANORExceptionCode.Success, HttpStatusCode.OK, Newtonsoft.Json.JsonConvert.SerializeObject(list));
        }

        public Task<EldanorJsonResponse> GetActiveAlerts()
        {
            throw new NotImplementedException();
        }

        public async Task<EldanorJsonResponse> GetStudentCard()
        {
            // Reports NFCNotSupported with NotFound and an empty body on every call, so callers
            // see the card as unavailable. The method completes immediately.
            return new EldanorJsonResponse(ELDANORExceptionCode.NFCNotSupported,
                HttpStatusCode.NotFound,
                string.Empty);
        }

        public Task<EldanorJsonResponse> GetEmployeeCard()
        {
            throw new NotImplementedException();
        }

        public async Task<EldanorJsonResponse> GetHomework(string language)
        {
            // Serializes whatever FakeHomeworkApi returns for the language through the
            // one-argument WebserviceResult overload. No Wait is involved, so the delay is only
            // that of the awaited call.
            return WebService.WebserviceResult(Newtonsoft.Json.JsonConvert.SerializeObject(await new API.Fakes.FakeHomeworkApi().GetHomework(language)));
        }

        public Task<EldanorJsonResponse> GetTimetableSettings()
        {
            // The body is a default-constructed TimetableSettings, so its values are whatever that
            // constructor and its field initializers give.
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(Newtonsoft.Json.JsonConvert.SerializeObject(new TimetableSettings()))));
        }

        public async Task<EldanorJsonResponse> GetTimetable(string language)
        {
            // Same pattern as GetHomework, using FakeTimetableApi.GetTimetable for the given
            // language.
            return WebService.WebserviceResult(Newtonsoft.Json.JsonConvert.SerializeObject(await new API.Fakes.FakeTimetableApi().GetTimetable(language)));
        }
    }
}
