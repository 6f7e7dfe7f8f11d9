/*
 * Lists SSO, form and login source choices; only the LoginFrom members carry Description display
 * text.
 */
using System.ComponentModel;

namespace ELDANOR.Common.SSO {
 public enum SSOTypes {
  None,
  UniLogin,
  MS_ADFS,
  Custom,
  WAYF,
  AzureAD
 }

 public enum FormTypes {
  UAG,
  TMG,
  Office365,
  Google
 }

 public enum LoginFrom {
  [Description("Active Directory")]
  AD,
  [Description("Azure AD")]
  AzureAD,
  [Description("Google")]
  Google,
  [Description("Local Machine")]
  LocalMachine
 }
}
