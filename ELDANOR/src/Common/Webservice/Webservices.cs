/*
 * Single-member enum; AGIDON is 0, so it is also the default.
 */
using System.ComponentModel;

namespace ELDANOR.Common.Webservice {
 public enum Webservices {
  [Description("AGIDON")]
  AGIDON
 }
}
