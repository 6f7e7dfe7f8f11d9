using System.Threading.Tasks;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Sms.Alert;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to sms alerts.
    /// </summary>
    public interface ISmsAlertApi
    {
        Task<SmsAlertLogItem[]> GetActiveAlerts();

        Task<SmsAlertSettings> GetSmsAlertSettings();

        /// <summary>
        /// Sends an alert built from a template item; the active alerts come back as log items.
        /// </summary>
        Task SendSmsAlert(SmsAlertTemplateItem alert);
    }
}
