/*
 * Declares three values, Sick, Child and Healthy, numbered 0 to 2.
 */
namespace ELDANOR.Common.SickEmployee {
 public enum KeyWordTypes {
  Sick,
  Child,
  Healthy
 }
}
