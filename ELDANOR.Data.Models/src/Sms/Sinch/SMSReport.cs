/*
 * Data shapes for an SMS batch report: a batch ID, total message count, type, and Status entries.
 */
namespace ELDANOR.Data.Models.Sms.Sinch
{
    public class SMSReport
    {
        public string batch_id { get; set; }
        public Status[] statuses { get; set; }
        public long total_message_count { get; set; }
        public string type { get; set; }
    }

    /// <summary>
    /// Each Status pairs a numeric code and a text status with a count.
    /// </summary>
    public class Status
    {
        public long code { get; set; }
        public long count { get; set; }
        public string status { get; set; }
    }
}
