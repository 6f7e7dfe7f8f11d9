/*
 * Declares value sets only, with no logic; members number implicitly from 0, so default of each
 * enum is its first member, e.g. SDSProfileStatus defaults to success.
 */
using System.ComponentModel;

namespace ELDANOR.Common.Office_365 {
 public enum Office365GroupTypes {
  Security,
  Unified,
  DynamicMembership
 }

 public enum SiteTypes {
  DefaultSite,
  Skolebordet,
  ELDANOR,
  Wizdom,
 }

 public enum OnenoteSetting {
  Sections,
  UseNameInsteadOfTitle,
 }

 public enum TeamTypes {
  /// <summary>
  /// Description text adds spaces and dashes the identifiers cannot hold, so display text and
  /// ToString output differ for these members.
  /// </summary>
  [Description("Education - Class Team")]
  Education_Class_Team,
  [Description("Standard")]
  Standard,
  [Description("Education - Staff Team")]
  Education_Staff_Team,
  [Description("Education - PLC team")]
  Education_PLC_team,
  [Description("Custom Team template")]
  Custom_Team_template
 }

 public enum SDSProfileStatus {
  success,
  inProgress,
  paused,
  error,
  quarantined,
  validationError
 }
}
