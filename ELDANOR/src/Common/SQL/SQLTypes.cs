/*
 * Two SQL type labels whose Description text equals each identifier.
 */
using System.ComponentModel;

namespace ELDANOR.Common.SQL {
 public enum SQLTypes {
  [Description("ELDANORIntID")]
  ELDANORIntID,
  [Description("ELDANORStringID")]
  ELDANORStringID
 }
}
