/*
 * Stores SMS alert settings as JSON in "sms_alerts.json" through the shared JsonStorage base.
 */
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Sms.Alert;

namespace ELDANOR.App.Core.Services
{
    public class SmsAlertSettingsStorage : JsonStorage<SmsAlertSettings>
    {
        public SmsAlertSettingsStorage(IFileManager fileManager) : base(fileManager, "sms_alerts.json")
        {
        }
    }
}
