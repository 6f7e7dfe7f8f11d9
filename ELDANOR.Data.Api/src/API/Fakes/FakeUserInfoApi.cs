/*
 * Implements IUserInfoApi with fixed results and no network or storage access. The three getters
 * parse hard-coded JSON literals with Newtonsoft.Json into new model objects and wrap them in
 * already-completed tasks. The three write methods ignore their input and return
 * Task.CompletedTask. Nothing is kept between calls, so an update or image change never shows up
 * in a later read, and the methods may be called in any order.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Userinfo;

namespace ELDANOR.Data.Api.API.Fakes
{
    public class FakeUserInfoApi : IUserInfoApi
    {
        public Task<ELDANOR.Data.Models.UserInfoItem> GetUserInfo()
        {
            // The JSON is parsed again on every call, so each caller gets its own UserInfoItem and
            // can change it without affecting other callers. By default Newtonsoft ignores JSON
            // properties that have no matching member. The CRLF after the closing brace is
            // whitespace, which the parser accepts.
            return Task.FromResult(JsonConvert.DeserializeObject<UserInfoItem>(
                "{\"WorkPhoneNumber\":null,\"WorkMobilePhone\":null,\"WorkMail\":null,\"MobilePhone\":\"12345677\",\"PhoneNumber\":null,\"PrivateMobilePhone\":null,\"PrivateMail\":null," +
                "\"PictureUrl\":\"https://portal.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&returndefault=False\"," +
                "\"PendingPictureUrl\":null,\"ApprovedPictureUrl\":null," +
                "\"PictureUrlSmall\":\"https://portal.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&picturesize=wLmoQhTTH8s=&returndefault=False\"," +
                "\"PictureUrlMedium\":\"https://portal.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&picturesize=PIkOqGfN%2bMBpOenfcRMg1Q==&returndefault=False\"," +
                "\"PictureUrlLarge\":\"https://portal.example/WebServicesAnonymous/getImage.ashx?id=OrwUPmRAIUGOCZllAdDF3A==&type=NY3/lSCw/UU=&username=OrwUPmRAIUGOCZllAdDF3A==&picturesize=wIS0CojofFVpOenfcRMg1Q==&returndefault=False\"," +
                "\"OtherInfo\":\"\",\"Username\":\"jdoe\",\"Domain\":\"\",\"FirstName\":\"Jane\",\"LastName\":\"Doe\",\"Address\":\"Example Street 1\",\"Place\":\"\",\"ZipCode\":\"8700\",\"City\":\"Horsens\"," +
                "\"StartDate\":\"7/10/2018 12:00:00 AM\",\"StartDateTime\":\"2018-07-10T00:00:00\",\"EndDate\":\"1/26/2019 12:00:00 AM\",\"EndDateTime\":\"2019-01-26T00:00:00\"," +
                "\"BirthDay\":\"100101\",\"NeverReceiveSms\":false,\"PicturePrivacySetting\":0,\"RecordType\":3,\"LanguageId\":0,\"UniLogin\":\"user0001\",\"EmployeeDegree\":\"\",\"DepartmentName\":\"Sample Department\",\"CardId\":\"\",\"InternshipCategoryCode\":null," +
                "\"SchoolCommunityHomeStartDate\":\"\",\"SchoolCommunityHomeStartDateTime\":\"0001-01-01T00:00:00\",\"SchoolCommunityHomeEndDate\":\"\",\"SchoolCommunityHomeEndDateTime\":\"0001-01-01T00:00:00\",\"SchoolCommunityHomeRoomNumber\":\"\"," +
                "\"VerifiedDate\":\"2018-09-20T08:44:18.7741218+02:00\"}\r\n"));
        }

        public Task<ELDANOR.Data.Models.UserinfoCourse[]> GetUserCourses()
        {
            // This gives five courses in the same order as the literal, and all of them share one
            // start date and one end date. The tabs and CRLFs inside the literal are only JSON
            // whitespace.
            return Task.FromResult(JsonConvert.DeserializeObject<UserinfoCourse[]>(
                "[{\r\n\t\"Activity\": \"da8a\",\r\n\t\"Description\": \"Dansk8a\",\r\n\t\"StartDate\": \"2018/07/10 00:00:00\",\r\n\t\"EndDate\": \"2019/01/26 00:00:00\"\r\n}, " +
                "{\r\n\t\"Activity\": \"en8a\",\r\n\t\"Description\": \"Engelsk8a\",\r\n\t\"StartDate\": \"2018/07/10 00:00:00\",\r\n\t\"EndDate\": \"2019/01/26 00:00:00\"\r\n}, " +
                "{\r\n\t\"Activity\": \"id8a\",\r\n\t\"Description\": \"Idræt8a\",\r\n\t\"StartDate\": \"2018/07/10 00:00:00\",\r\n\t\"EndDate\": \"2019/01/26 00:00:00\"\r\n}, " +
                "{\r\n\t\"Activity\": \"mat8a\",\r\n\t\"Description\": \"Matematik8a\",\r\n\t\"StartDate\": \"2018/07/10 00:00:00\",\r\n\t\"EndDate\": \"2019/01/26 00:00:00\"\r\n}, " +
                "{\r\n\t\"Activity\": \"ty8a\",\r\n\t\"Description\": \"Tysk8a\",\r\n\t\"StartDate\": \"2018/07/10 00:00:00\",\r\n\t\"EndDate\": \"2019/01/26 00:00:00\"\r\n}]"));
        }

        public Task<ELDANOR.Data.Models.UserInfoSettings> GetUserInfoSettings()
        {
            // International numbers are not allowed. The national number length is limited to at
            // least 8 and at most 8, and the international length to 8 through 11. Only some
            // fields are editable: the phone number and private mail can be edited, while work
            // mail and both work phones cannot.
            return Task.FromResult(JsonConvert.DeserializeObject<UserInfoSettings>(
                "{\"WorkPhoneAllowEdit\":false,\"WorkMobilePhoneAllowEdit\":false,\"PhoneNumberAllowEdit\":true,\"PrivateMobilePhoneAllowEdit\":true,\"PrivateMailAllowEdit\":true," +
                "\"PicturePrivacySettingAllowEdit\":true,\"NeverReceiveSmsAllowEdit\":true,\"SmsAllowInternationalNumber\":false,\"SmsMinInternationalNumberLength\":8," +
                "\"SmsMaxInternationalNumberLength\":11,\"SmsMinNationalNumberLength\":8,\"SmsMaxNationalNumberLength\":8,\"WorkMailAllowEdit\":false,\"SelfieEnabled\":true}\r\n"));
        }

        /// <summary>
        /// The command is ignored, so even a null argument completes without error.
        /// </summary>
        public Task UpdateUserInfo(UpdateUserInfoCommand item)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The bytes are never read, so a null or empty array is accepted. Like the other write
        /// methods, it returns Task.CompletedTask, which is already finished.
        /// </summary>
        public Task UpdateUserImage(byte[] imageBytes)
        {
            return Task.CompletedTask;
        }

        public Task DeletePendImage()
        {
            return Task.CompletedTask;
        }
    }
}
