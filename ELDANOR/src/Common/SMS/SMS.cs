/*
 * Enumerates SMS entry kinds, gateway and modem choices, send statuses and absence warning kinds
 * as plain values; Description attributes supply display text where set.
 */
using System.ComponentModel;

namespace ELDANOR.Common.SMS {
 public enum EntryTypes {
  Custom,
  Predefined,
  WelcomeSms,
  Alarm,
  ManuelIllegal,
  ManuelTooLate,
  ManuelLegal,
  SmsReceivedOk,
  CardIllegal,
  CardLegal,
  CardNoCheckout,
  CardTooLate,
  SmsReceivedInsideIgnoreWindow,
  SmsReceivedLateValidForTomorrow,
  SmsReceivedLateNotValidForTomorrow,
  SmsReceivedNotAllowed,
  SmsReceivedNotRegisteredCorrectly,
  AbsenceMonitoring,
  WelcomeSmsMail,
  /// <summary>
  /// Implicit numbering gives this member 19; inserting a member above it shifts its value.
  /// </summary>
  [Description("Absence reports")]
  AbsenceReports
 }

 public enum SMSGateWaySolution {
  StandAlone,
  GateWayServer
 }

 public enum ModemTypes {
  iSMS,
  FoxBox,
  [Description("dalleFen Modem")]
  dalleFenModem
 }

 /// <summary>
 /// Starting at -1 makes OK equal 0, so default(SMSStatus) is OK; implicit members then run to
 /// IDNotFound = 5, and the mail fallbacks jump to 100 and 101.
 /// </summary>
 public enum SMSStatus {
  [Description("Scheduled SMS")]
  ScheduledToSend = -1,
  [Description("OK")]
  OK,
  [Description("SMS was sent but with error")]
  OK_WithError,
  [Description("Put in ELDANOR SMS queue")]
  InELDANORQueue,
  [Description("Put in modem queue")]
  InModemQueue,
  [Description("Failed sending SMS")]
  Failed,
  [Description("SMS ID not found in modem log")]
  IDNotFound,
  [Description("SMS failed. Sent via mail")]
  SentViaMail = 100,
  [Description("SMS failed. Mail failed")]
  FailedSendingViaMail = 101
 }

 public enum AbsenceWarningReportEntryID {
  [Description("High Absence")]
  HighAbsence = 0,
  [Description("Continous Absence")]
  ContinousAbsence = 1
 }
}
