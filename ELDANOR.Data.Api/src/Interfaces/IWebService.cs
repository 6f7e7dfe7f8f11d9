/*
 * Declares one asynchronous call for each server operation, across absence, grades, homework,
 * links, tokens and devices, settings, news, parking, passwords, timetable, user info, cards,
 * lending and SMS. Every member returns a parsed JSON response except GetLogin, which returns the
 * raw response and takes version-bound handlers. Reads mostly take no arguments or only a
 * language, while writes take the model object they send.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.Common;
using ELDANOR.Data.Api.Services;
using ELDANOR.Data.Api.Transactions;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.Parking;
using ELDANOR.Data.Models.Settings;
using ELDANOR.Data.Models.Sms;
using ELDANOR.Data.Models.Sms.Alert;

namespace ELDANOR.Data.Api.Interfaces
{
    /// <summary>
    /// The web service end points used by the mobile application
    /// </summary>
    public interface IWebService
    {
        Task<EldanorJsonResponse> GetEldanorVersion();
        Task<EldanorJsonResponse> GetAbsenceSettings(string language);
        Task<EldanorJsonResponse> GetAbsenceTimetable(string language);
        /// <summary>
        /// Takes a timetable id and a timetable admin server id, both as strings, unlike the int
        /// ids used for news, devices and parking places.
        /// </summary>
        Task<EldanorJsonResponse> GetAbsenceUsersForTimetableId(string timetableId, string timetableAdminServerId);
        /// <summary>
        /// Because of params, callers can pass one block, several blocks or an array; with no
        /// arguments the array is empty, not null.
        /// </summary>
        Task<EldanorJsonResponse> UpdateUsersAbsence(params TimetableBlock[] timetableBlocks);
        /// <summary>
        /// The version argument is optional and is 1 when omitted.
        /// </summary>
        Task<EldanorJsonResponse> GetUserAbsence(string language, int version = 1);
        /// <summary>
        /// Accepts any enumerable of items, so one call can carry several reasons.
        /// </summary>
        Task<EldanorJsonResponse> CreateAbsenceReason(IEnumerable<TimetableItem> timetableItems);
        Task<EldanorJsonResponse> SetVerified(TimetableItem timetableItem);
        Task<EldanorJsonResponse> CreateNote(CreateNoteCommand noteCommand);
        Task<EldanorJsonResponse> GetGradesSettings();
        Task<EldanorJsonResponse> GetGrades();
        Task<EldanorJsonResponse> GetHomework(string language);
        Task<EldanorJsonResponse> UpdateHomework(TimetableItem timetableItem);
        Task<EldanorJsonResponse> GetLinkCollection();
        /// <summary>
        /// Only member with a raw response; each handler is bound to one version, and BaseHandler
        /// throws InvalidOperationException when a response of another version reaches it.
        /// </summary>
        Task<EldanorRawResponse> GetLogin(params BaseHandler[] handlers);
        Task<EldanorJsonResponse> DeleteToken();
        /// <summary>
        /// Takes an int token id, not the push token string used by UpdatePushToken.
        /// </summary>
        Task<EldanorJsonResponse> DeleteDevice(int tokenId);
        Task<EldanorJsonResponse> GetAppLicenses();
        Task<EldanorJsonResponse> GetAppTokens();
        Task<EldanorJsonResponse> UpdateAppTokens(UpdateSubscriptionCommand command);
        Task<EldanorJsonResponse> GetMenuSettings();
        Task<EldanorJsonResponse> GetAppSettings();
        Task<EldanorJsonResponse> UpdatePushToken(string pushToken);
        Task<EldanorJsonResponse> SendTestPushNotification();
        Task<EldanorJsonResponse> GetPublicSettings();
        Task<EldanorJsonResponse> GetNewsFeed();
        Task<EldanorJsonResponse> GetNewsSettings();
        Task<EldanorJsonResponse> GetNewsEntity(int newsId);
        Task<EldanorJsonResponse> GetParkingUserSettingsParkingV2();
        Task<EldanorJsonResponse> GetParkingPlaces();
        Task<EldanorJsonResponse> CreateParkingRegistration(Registration registration);
        Task<EldanorJsonResponse> UpdateParkingRegistration(Registration registration);
        /// <summary>
        /// The system type is qualified with Common so it names the Parking type in ELDANOR.Common.
        /// </summary>
        Task<EldanorJsonResponse> GetParkingRegistrations(Common.Parking systemType, int placeId, int adminId);
        Task<EldanorJsonResponse> DeleteParkingRegistration(Registration registration);
        Task<EldanorJsonResponse> GetApcoaSettings();
        Task<EldanorJsonResponse> GetApcoaParking();
        Task<EldanorJsonResponse> CreateApcoaPermit(ParkingRegistration parkingRegistration);
        /// <summary>
        /// Apcoa and Parkzone deletes take a list, so several permits go in one call, while their
        /// create and update take a single registration.
        /// </summary>
        Task<EldanorJsonResponse> DeleteApcoaPermit(List<ParkingRegistration> parkReg);
        Task<EldanorJsonResponse> UpdateApcoaPermit(ParkingRegistration parkReg);
        Task<EldanorJsonResponse> GetParkzoneSettings();
        Task<EldanorJsonResponse> GetParkzoneParking();
        Task<EldanorJsonResponse> CreateParkzonePermit(ParkingRegistration parkReg);
        Task<EldanorJsonResponse> DeleteParkzonePermit(List<ParkingRegistration> parkReg);
        Task<EldanorJsonResponse> UpdateParkzonePermit(ParkingRegistration parkReg);
        Task<EldanorJsonResponse> GetPasswordSettings(string language);
        /// <summary>
        /// Sends the old password and the new one twice, as newPassword and repeatNewPassword; this
        /// signature does not compare them.
        /// </summary>
        Task<EldanorJsonResponse> PasswordReset(string language, string oldPassword, string newPassword, string repeatNewPassword);
        Task<EldanorJsonResponse> GetTimetableSettings();
        Task<EldanorJsonResponse> GetTimetable(string language);
        Task<EldanorJsonResponse> CreateComment(TimetableItem item);
        Task<EldanorJsonResponse> GetUserInfo();
        Task<EldanorJsonResponse> GetUserInfoSettings();
        Task<EldanorJsonResponse> GetUserCourses();
        Task<EldanorJsonResponse> UpdateUserInfo(UserInfoItem userInfoItem);
        /// <summary>
        /// The image travels as a raw byte array; no format or size is fixed by this signature.
        /// </summary>
        Task<EldanorJsonResponse> UpdateUserImage(byte[] imageBytes);
        Task<EldanorJsonResponse> GetStudentCard();
        Task<EldanorJsonResponse> GetEmployeeCard();
        Task<EldanorJsonResponse> GetSchoolInformation();
        Task<EldanorJsonResponse> GetLending();
        Task<EldanorJsonResponse> GetUsersByActivities(string[] activities);
        /// <summary>
        /// Needs a language alongside the item, as several of the read calls do.
        /// </summary>
        Task<EldanorJsonResponse> SendSmsTextMessage(SmsSendItem item, string language);
        Task<EldanorJsonResponse> GetSmsTemplates();
        Task<EldanorJsonResponse> GetSmsLog();
        Task<EldanorJsonResponse> SubmitCallInSick(AbsenceCallInSick payload);
        Task<EldanorJsonResponse> GetActiveAlerts();
        Task<EldanorJsonResponse> GetSmsAlertSettings();
        Task<EldanorJsonResponse> SendSmsAlert(SmsAlertTemplateItem alert);

        Task<EldanorJsonResponse> UrlInfo(string id);
        Task<EldanorJsonResponse> GetVouchers();
    }
}
