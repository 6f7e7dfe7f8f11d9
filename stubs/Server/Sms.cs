// Stand-in for the school's server: the routes of SMS send, the SMS log and the SMS alert, and
// the store's part of them: the recipients of the employee's activities, the templates, the sent
// messages (one log row per recipient) and the alerts of the employee's departments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.Sms;
using ELDANOR.Data.Models.Sms.Alert;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using static Server.Http;

namespace Server
{
    public static class SmsRoutes
    {
        public static void MapSms(this RouteGroupBuilder secured, Store store)
        {
            // The activities come as the base64url text of a JSON array in the query.
            secured.MapGet("/Sms/GetUsersByActivities", (string activities, HttpContext http) =>
            {
                var users = store.SmsRecipients(SchoolOf(http), UserOf(http), JsonConvert.DeserializeObject<string[]>(Base64UrlEncoder.Decode(activities)));
                return users == null ? Error(ELDANORExceptionCode.AccessDenied) : Json(users);
            });
            secured.MapGet("/Sms/GetSmsTemplates", (HttpContext http) => Json(SchoolOf(http).SmsTemplates));
            secured.MapPost("/Sms/SendSms", async Task<IResult> (HttpContext http) =>
                Reply(store.SendSms(SchoolOf(http), UserOf(http), await ReadEncoded<SmsSendItem>(http.Request))));
            secured.MapGet("/Sms/GetSmsLog", (HttpContext http) => Json(store.SmsLog(SchoolOf(http), UserOf(http))));

            secured.MapGet("/SmsAlert/GetSmsAlertSettings", (HttpContext http) => Json(SchoolOf(http).SmsAlertSettings));
            secured.MapGet("/SmsAlert/GetActiveAlerts", (HttpContext http) => Json(store.ActiveAlerts(SchoolOf(http), UserOf(http))));
            secured.MapPost("/SmsAlert/SendSmsAlert", async Task<IResult> (HttpContext http) =>
                Reply(store.SendAlert(SchoolOf(http), UserOf(http), await ReadEncoded<SmsAlertTemplateItem>(http.Request))));
        }
    }

    public partial class SchoolData
    {
        public List<SmsTemplateItem> SmsTemplates { get; set; } = new List<SmsTemplateItem>();

        /// <summary>
        /// Students the school knows without an app login, with their activities; the school's
        /// students with a login are found by their courses.
        /// </summary>
        public List<SmsStudentData> SmsStudents { get; set; } = new List<SmsStudentData>();
        public SmsAlertSettings SmsAlertSettings { get; set; } = new SmsAlertSettings { SmsAlertTemplateItems = new List<SmsAlertTemplateItem>() };

        // Kept while the server runs: what the app sends.
        public List<SmsLogItem> SmsLog { get; } = new List<SmsLogItem>();
        public List<(int Location, SmsAlertLogItem Alert)> SmsAlerts { get; } = new List<(int, SmsAlertLogItem)>();
    }

    public class SmsStudentData
    {
        public string Login { get; set; }
        public string DisplayName { get; set; }
        public string Domain { get; set; }
        public string MobilePhone { get; set; }
        public string Email { get; set; }
        public bool NeverReceiveSms { get; set; }
        public List<string> Activities { get; set; } = new List<string>();
    }

    public partial class Store
    {
        /// <summary>
        /// An alert is active for this long after it was sent.
        /// </summary>
        private static readonly TimeSpan AlertActive = TimeSpan.FromHours(1);

        /// <summary>
        /// One entry per student and activity, for activities that are all the user's own active
        /// schedules; null when one is not.
        /// </summary>
        public SmsUserItem[] SmsRecipients(SchoolData school, UserData user, string[] activities)
        {
            var own = user.Variables?.SchemaActive?.Select(s => s.Login).ToList() ?? new List<string>();
            if (activities == null || activities.Any(a => !own.Contains(a)))
                return null;
            lock (gate)
            {
                return activities.SelectMany(a => school.Users.Where(u => IsStudent(u) && u.Courses.Any(c => c.Activity == a)).Select(u => new SmsUserItem
                {
                    DisplayName = u.Info.FirstName + " " + u.Info.LastName, Login = u.Username, Domain = u.Info.Domain, Type = "Student", Activity = a,
                    MobilePhone = u.Info.PrivateMobilePhone ?? u.Info.MobilePhone, Email = u.Info.PrivateMail, NeverReceiveSms = u.Info.NeverReceiveSms
                }).Concat(school.SmsStudents.Where(s => s.Activities.Contains(a)).Select(s => new SmsUserItem
                {
                    DisplayName = s.DisplayName, Login = s.Login, Domain = s.Domain, Type = "Student", Activity = a,
                    MobilePhone = s.MobilePhone, Email = s.Email, NeverReceiveSms = s.NeverReceiveSms
                }))).ToArray();
            }
        }

        /// <summary>
        /// Logs the message once per recipient (delivered when the recipient takes SMS and has a
        /// mobile number, else failed), and once per copy; keeps the copy and reply choices as the
        /// user's defaults when asked. Refuses a send without recipients or text, and recipients
        /// not in the user's activities.
        /// </summary>
        public ELDANORExceptionCode SendSms(SchoolData school, UserData user, SmsSendItem item)
        {
            if (item?.Users == null || item.Users.Count == 0 || string.IsNullOrWhiteSpace(item.Message))
                return ELDANORExceptionCode.NoInput;
            var known = SmsRecipients(school, user, item.Activities?.ToArray());
            if (known == null)
                return ELDANORExceptionCode.AccessDenied;
            var recipients = item.Users.Select(u => known.FirstOrDefault(k => k.Login == u.Login && k.Domain == u.Domain)).ToList();
            if (recipients.Contains(null))
                return ELDANORExceptionCode.AccessDenied;
            var template = school.SmsTemplates.FirstOrDefault(t => t.TemplateId == item.TemplateId);
            if (item.TemplateId != null && template == null)
                return ELDANORExceptionCode.NotFound;

            var now = DateTime.Now;
            var sends = recipients.GroupBy(r => r.Login + "_" + r.Domain).Select(g => g.First())
                                  .Select(r => (r.Login, r.Domain, Phone: r.MobilePhone, Sms: !r.NeverReceiveSms && !string.IsNullOrEmpty(r.MobilePhone)))
                                  .ToList();
            if (item.SendCopyToMyPhone)
                sends.Add((user.Username, user.Info.Domain, user.Info.WorkMobilePhone, !string.IsNullOrEmpty(user.Info.WorkMobilePhone)));
            if (!string.IsNullOrWhiteSpace(item.SendCopyToPhone))
                sends.Add((null, null, item.SendCopyToPhone.Trim(), true));
            lock (gate)
            {
                foreach (var send in sends)
                    school.SmsLog.Add(new SmsLogItem
                    {
                        SMS_ID = school.SmsLog.Count + 1,
                        SendToUsername = send.Login,
                        SendToDomain = send.Domain,
                        SendToPhone = send.Phone,
                        SendFromUsername = user.Username,
                        SendFromDomain = user.Info.Domain,
                        Message = item.Message,
                        WhenSubmitted = now,
                        WhenSent = send.Sms ? now : (DateTime?)null,
                        Status = send.Sms ? 2 : 4,
                        AllowAnswerBack = item.AllowReplyToSms,
                        Confidential = template?.Confidential ?? false
                    });
                user.Variables = user.Variables ?? new UserVariablesApp();
                if (item.UpdateActivitiesSmsPhoneNumbersSendCopyToMyPhone)
                    user.Variables.SmsSendCopyChecked = item.SendCopyToMyPhone;
                if (item.UpdateActivitiesSmsPhoneNumbersAllowReplyToSms)
                    user.Variables.SmsAllowReplyChecked = item.AllowReplyToSms;
            }
            return ELDANORExceptionCode.Success;
        }

        /// <summary>
        /// The messages the user has sent, newest first.
        /// </summary>
        public SmsLogItem[] SmsLog(SchoolData school, UserData user)
        {
            lock (gate)
            {
                return school.SmsLog.Where(l => l.SendFromUsername == user.Username).OrderByDescending(l => l.WhenSubmitted).ToArray();
            }
        }

        /// <summary>
        /// Sends a template of one of the user's departments, or (id -1) the user's own text when
        /// the school allows it.
        /// </summary>
        public ELDANORExceptionCode SendAlert(SchoolData school, UserData user, SmsAlertTemplateItem alert)
        {
            if (alert == null)
                return ELDANORExceptionCode.NoInput;
            var settings = school.SmsAlertSettings;
            var template = settings.SmsAlertTemplateItems.FirstOrDefault(t => t.SmsTemplateId == alert.SmsTemplateId && t.LocationSettingsId == alert.LocationSettingsId);
            if (alert.SmsTemplateId == -1)
            {
                if (!settings.AllowCustomTextInSmsAlert)
                    return ELDANORExceptionCode.AccessDenied;
                if (string.IsNullOrWhiteSpace(alert.TemplateText))
                    return ELDANORExceptionCode.NoInput;
            }
            else if (template == null)
                return ELDANORExceptionCode.NotFound;
            else if (user.Variables?.SmsAlertLocations.Any(l => l.Value == template.LocationSettingsId.ToString()) != true)
                return ELDANORExceptionCode.AccessDenied;

            lock (gate)
            {
                school.SmsAlerts.Add((alert.LocationSettingsId, new SmsAlertLogItem { SendFromUsername = user.Username, WhenSubmitted = DateTime.Now, Message = template?.TemplateText ?? alert.TemplateText }));
            }
            return ELDANORExceptionCode.Success;
        }

        /// <summary>
        /// The alerts of the last hour in the user's departments, and the user's own, newest first.
        /// </summary>
        public SmsAlertLogItem[] ActiveAlerts(SchoolData school, UserData user)
        {
            var locations = user.Variables?.SmsAlertLocations.Select(l => l.Value).ToList() ?? new List<string>();
            lock (gate)
            {
                return school.SmsAlerts.Where(a => a.Alert.WhenSubmitted > DateTime.Now - AlertActive && (locations.Contains(a.Location.ToString()) || a.Alert.SendFromUsername == user.Username))
                                       .Select(a => a.Alert).OrderByDescending(a => a.WhenSubmitted).ToArray();
            }
        }
    }
}
