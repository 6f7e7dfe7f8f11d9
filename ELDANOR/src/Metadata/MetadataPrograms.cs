/*
 * Numbers ten programs explicitly 1 to 10, so default value 0 names no member.
 */
namespace ELDANOR.Metadata {
 public enum MetadataPrograms {
  Buanco = 1,
  SLS_Person = 2,
  SLS_Kontering = 3,
  TimeEdit_Employee = 4,
  TimeEdit_Activity = 5,
  TimeEdit_Course = 6,
  CasePoint = 7,
  Unik_Pine_Tree_DAM = 8,
  Axpoint_CreateUpdate = 9,
  TimeEdit_Student = 10
 }
}
