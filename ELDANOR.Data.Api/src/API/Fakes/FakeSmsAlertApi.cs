/*
 * Implements ISmsAlertApi with members that each throw an ELDANORException coded ServerError, so
 * no alert is ever fetched or sent.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Sms.Alert;

namespace ELDANOR.Data.Api.API.Fakes
{
    public class FakeSmsAlertApi : ISmsAlertApi
    {
        /// <summary>
        /// These methods are not async, so the exception escapes the call itself and no Task is
        /// returned.
        /// </summary>
        public Task<SmsAlertLogItem[]> GetActiveAlerts() { throw new ELDANORException(ELDANORExceptionCode.ServerError); }
        public Task<SmsAlertSettings> GetSmsAlertSettings() { throw new ELDANORException(ELDANORExceptionCode.ServerError); }
        public Task SendSmsAlert(SmsAlertTemplateItem alert) { throw new ELDANORException(ELDANORExceptionCode.ServerError); }
    }
}
