/*
 * Declares SMS operations: sending a text in a given language, listing templates and the send log,
 * and finding users by activity codes.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Sms;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to sms.
    /// </summary>
    public interface ISmsApi
    {
        Task SendSmsTextMessage(SmsSendItem item, string language);

        Task<SmsTemplateItem[]> GetSmsTemplates();

        Task<SmsUserItem[]> GetUsersByActivities(string[] activities);

        Task<SmsLogItem[]> GetSmsLog();
    }
}
