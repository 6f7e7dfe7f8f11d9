/*
 * Maps short environment codes to Description display names, e.g. prod to Production.
 */
using System.ComponentModel;

namespace ELDANOR.Common.dalleFen {
 public enum Enviroment {
  [Description("Production")]
  prod,
  [Description("Development")]
  dev,
  [Description("QA")]
  qa,
  [Description("Staging")]
  staging
 }
}
