/*
 * Defines the SMS record that XmlSerializer maps to a root element named sms in no namespace, plus
 * plain models for gateways, outgoing send requests, templates and recipients. SMS keeps each
 * value in a private backing field behind a pass-through property. The only derived members are
 * sentSpecified and receivedSpecified, which follow XmlSerializer's Specified naming pattern for
 * the two nullable timestamps. The int elements marked DefaultValue(0) are left out of the output
 * when they are 0.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ELDANOR.Data.Models.Sms
{

    /// <summary>
    /// IsNullable = false means a null root object is not written as an element with xsi:nil.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", ElementName = "sms", IsNullable = false)]
    public class SMS
    {
        /// <summary>
        /// Each property below only reads or writes its field, with no validation or conversion.
        /// </summary>
        private string fromField;

        private string from_toaField;

        private string from_smscField;

        private DateTime? sentField;

        private DateTime? receivedField;

        private string subjectField;

        private int modemField;

        private string imsiField;

        private string reportField;

        private string alphabetField;

        private int lengthField;

        private string messageField;

        private int idField;

        private int statusField;

        private string dnsField;
        public string dns
        {
            get { return dnsField; }
            set { dnsField = value; }
        }
        private string ipField;
        public string ip
        {
            get { return ipField; }
            set { ipField = value; }
        }

        /// <summary>
        /// With DefaultValue(0), XmlSerializer skips this element when the value is 0, so id 0
        /// writes no id element; when reading, a missing element leaves the field at 0.
        /// </summary>
        [XmlElement]
        [DefaultValue(0)]
        public int id
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }

        /// <summary>
        /// No DefaultValue here, so a status of 0 is still written as an element.
        /// </summary>
        public int status
        {
            get
            {
                return statusField;
            }
            set
            {
                statusField = value;
            }
        }

        public string from
        {
            get
            {
                return fromField;
            }
            set
            {
                fromField = value;
            }
        }

        public string from_toa
        {
            get
            {
                return from_toaField;
            }
            set
            {
                from_toaField = value;
            }
        }

        public string from_smsc
        {
            get
            {
                return from_smscField;
            }
            set
            {
                from_smscField = value;
            }
        }

        public DateTime? sent
        {
            get
            {
                return sentField;
            }
            set
            {
                sentField = value;
            }

        }

        /// <summary>
        /// True exactly when sent has a value, so sentSpecified and sent cannot disagree.
        /// </summary>
        public bool sentSpecified
        {
            get { return sentField.HasValue; }
        }

        public DateTime? received
        {
            get
            {
                return receivedField;
            }
            set
            {
                receivedField = value;
            }
        }

        /// <summary>
        /// True exactly when received has a value; like sentSpecified it has no setter.
        /// </summary>
        public bool receivedSpecified
        {
            get { return receivedField.HasValue; }
        }

        public string subject
        {
            get
            {
                return subjectField;
            }
            set
            {
                subjectField = value;
            }
        }

        /// <summary>
        /// Same rule as id: a modem value of 0 is left out of the output.
        /// </summary>
        [XmlElement]
        [DefaultValue(0)]
        public int modem
        {
            get
            {
                return modemField;
            }
            set
            {
                modemField = value;
            }
        }

        public string imsi
        {
            get
            {
                return imsiField;
            }
            set
            {
                imsiField = value;
            }
        }

        public string report
        {
            get
            {
                return reportField;
            }
            set
            {
                reportField = value;
            }
        }

        public string alphabet
        {
            get
            {
                return alphabetField;
            }
            set
            {
                alphabetField = value;
            }
        }

        /// <summary>
        /// Same rule as id: a length of 0 is left out of the output.
        /// </summary>
        [XmlElement]
        [DefaultValue(0)]
        public int length
        {
            get
            {
                return lengthField;
            }
            set
            {
                lengthField = value;
            }
        }

        public string message
        {
            get
            {
                return messageField;
            }
            set
            {
                messageField = value;
            }
        }
    }

    /// <summary>
    /// Gateway settings in public fields: ID starts at 0, strings start empty, GateWayError starts
    /// false, and ModemType holds the enum's zero value until set.
    /// </summary>
    public class SMSGateway
    {
        public int ID = 0;
        public string URL = "";
        public string HostName = "";        
        public Common.SMS.ModemTypes ModemType;
        public string UserName = "";
        public string Password = "";
        public bool GateWayError = false;
    }

    /// <summary>
    /// Message and SendCopyToPhone start empty, while Activities and Users stay null until
    /// assigned. TemplateId is nullable, so no template differs from template id 0.
    /// </summary>
    public class SmsSendItem
    {
        public string Message { get; set; } = "";
        public string SendCopyToPhone { get; set; } = "";
        public bool IncludeFutureStudents { get; set; }
        public List<string> Activities { get; set; }
        public List<SmsUserItem> Users { get; set; }
        public int? TemplateId { get; set; }
        /// <summary>
        /// These two Update flags are set independently of SendCopyToMyPhone and AllowReplyToSms;
        /// nothing here links each pair.
        /// </summary>
        public bool UpdateActivitiesSmsPhoneNumbersSendCopyToMyPhone { get; set; }
        public bool UpdateActivitiesSmsPhoneNumbersAllowReplyToSms { get; set; }
        public bool SendCopyToMyPhone { get; set; }
        public bool AllowReplyToSms { get; set; }
        public bool SendCopyToOwnMail { get; set; }
    }

    public class SmsTemplateItem
    {
        public string Description { get; set; }
        public string TemplateText { get; set; }
        public int EntryType { get; set; }
        public int TemplateId { get; set; }
        public int LanguageId { get; set; }
        public int EntryId { get; set; }
        public int DaysBeforeStart { get; set; }
        public bool Confidential { get; set; }
        public string AdGroup { get; set; }
    }

    /// <summary>
    /// One SMS recipient: identity, mobile phone, email and activity, plus a NeverReceiveSms flag.
    /// </summary>
    public class SmsUserItem
    {
        public string DisplayName { get; set; }
        public string Login { get; set; }
        public string Type { get; set; }
        public string Domain { get; set; }
        public string PrimaryTemplate { get; set; }
        public string MobilePhone { get; set; }
        public string Activity { get; set; }
        public string Email { get; set; }
        public bool NeverReceiveSms { get; set; }
    }
}
