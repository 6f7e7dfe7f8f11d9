/*
 * SMS alert data: log entries recording who sent which message when, and settings saying whether
 * custom text is allowed, alongside templates each tied to a location settings id.
 */
using System;
using System.Collections.Generic;
namespace ELDANOR.Data.Models.Sms.Alert
{
    public class SmsAlertLogItem
    {
        public string SendFromUsername { get; set; }
        public DateTime WhenSubmitted { get; set; }
        public string Message { get; set; }
    }

    public class SmsAlertSettings
    {
        public bool AllowCustomTextInSmsAlert { get; set; }
        public List<SmsAlertTemplateItem> SmsAlertTemplateItems { get; set; }
    }

    public class SmsAlertTemplateItem
    {
        public int SmsTemplateId { get; set; }
        public int LocationSettingsId { get; set; }
        public string Description { get; set; }
        public string TemplateText { get; set; }
    }
}
