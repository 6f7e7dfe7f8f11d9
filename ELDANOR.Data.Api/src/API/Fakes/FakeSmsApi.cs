/*
 * Implements ISmsApi by making every member throw an ELDANORException coded ServerError, so
 * sending, template, user and log requests all fail the same way.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Sms;

namespace ELDANOR.Data.Api.API.Fakes
{
    public class FakeSmsApi : ISmsApi
    {
        /// <summary>
        /// The item and language arguments are never read; the throw happens when the method is
        /// called, before any Task exists to await.
        /// </summary>
        public Task SendSmsTextMessage(SmsSendItem item, string language) { throw new ELDANORException(ELDANORExceptionCode.ServerError); }                
        public Task<SmsTemplateItem[]> GetSmsTemplates() { throw new ELDANORException(ELDANORExceptionCode.ServerError); }
        public Task<SmsUserItem[]> GetUsersByActivities(string[] activities) { throw new ELDANORException(ELDANORExceptionCode.ServerError); }
        public Task<SmsLogItem[]> GetSmsLog() { throw new ELDANORException(ELDANORExceptionCode.ServerError); }
    }
}
