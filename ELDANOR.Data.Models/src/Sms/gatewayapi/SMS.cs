namespace ELDANOR.Data.Models.Sms.gatewayapi
{
    /// <summary>
    /// Property names follow the gateway's JSON keys, so renaming one changes the wire format.
    /// </summary>
    public class SMS
    {
        /// <summary>
        /// anonymized (optional)
        /// If the content of the messages should be deleted after delivery. The message itself (payload, sender, encoding, validity_time, delivery_time) will remain.
        /// </summary>
        public bool? anonymized { get; set; }

        public string callback_url { get; set; }

        /// <summary>
        /// Leading underscore because class is a reserved word in C#; serializing it as "class"
        /// needs a name mapping.
        /// </summary>
        public string _class { get; set; }

        /// <summary>
        /// destaddr (optional)
        /// Destination address for delivery report, default null.
        /// </summary>
        public string destaddr { get; set; }

        public string encoding { get; set; }

        /// <summary>
        /// Nullable fields stay unset so the gateway applies its own defaults when they are left
        /// null.
        /// </summary>
        public long? id { get; set; }

        /// <summary>
        /// label (optional)
        /// Internal reference to track a custom id or string.
        /// </summary>
        public string label { get; set; }

        public string message { get; set; }

        public string payload { get; set; }

        public string priority { get; set; }

        public Recipient[] recipients { get; set; }

        public string sender { get; set; }

        /// <summary>
        /// Sent as a long, so it carries a numeric timestamp rather than a DateTime.
        /// </summary>
        public long? sendtime { get; set; }

        public string[] tags { get; set; }

        public string udh { get; set; }

        /// <summary>
        /// userref (optional)
        /// Internal reference to track a custom id or string.
        /// </summary>
        public string userref { get; set; }

        public long? validity_period { get; set; }
    }

    /// <summary>
    /// Per-recipient entry; the dsn fields carry the delivery report for that number.
    /// </summary>
    public class Recipient
    {
        public string actual_sender { get; set; }

        public string country { get; set; }

        public long? csms { get; set; }

        public string dsnerror { get; set; }

        public long? dsnerrorcode { get; set; }

        public string dsnstatus { get; set; }

        public float? dsntime { get; set; }

        public long? mcc { get; set; }

        public long? mnc { get; set; }

        public string msisdn { get; set; }

        public float? senttime { get; set; }

        public string[] tagvalues { get; set; }
    }
}
