/*
 * Defines OneRoster response codes, enumerations for gender, class, org, role, session, score,
 * severity, record status and reference kinds, and a struct of REST path constants. Nothing here
 * executes; every enum numbers its members implicitly from 0 in declaration order, so reordering
 * or inserting members changes the numeric value of every later member.
 */
using System.ComponentModel;

namespace ELDANOR.Common.OneRoster {
 /// <summary>
 /// Since success is 0, an unset CodeMajor field or default(CodeMajor) reads as success rather than
 /// failure.
 /// </summary>
 public enum CodeMajor {
  success,
  failure
 }

 /// <summary>
 /// The first four Description strings replace underscores with spaces, while the last four repeat
 /// the identifier exactly, so code reading descriptions sees both separators.
 /// </summary>
 public enum CodeMinor {
  [Description("full success")]
  full_success,
  [Description("unknown object")]
  unknown_object,
  [Description("invalid data")]
  invalid_data,
  [Description("unauthorized")]
  unauthorized,
  [Description("invalid_sort_field")]
  invalid_sort_field,
  [Description("invalid_filter_field")]
  invalid_filter_field,
  [Description("invalid_selection_field")]
  invalid_selection_field,
  [Description("invalid_blank_selection_field")]
  invalid_blank_selection_field
 }

 public enum Gender {
  male,
  female
 }

 public enum IMSClassType {
  homeroom,
  scheduled
 }

 public enum Importance {
  primary,
  secondary
 }

 /// <summary>
 /// Holds only const strings, so the struct is never instantiated to read them; paths keep brace
 /// placeholders such as {id} or {school_id} unfilled, leaving substitution to the caller.
 /// </summary>
 public struct OneRosterPath {
  //IMSOneRoster
  public const string IMSOneRoster = "/ims/oneroster/v1p1";
  public const string getAllAcademicSessions = "/academicSessions";
  public const string getAcademicSession = "/academicSessions/{id}";
  public const string getAllClasses = "/classes";
  public const string getClass = "/classes/{id}";
  public const string getAllCourses = "/courses";
  public const string getCourse = "/courses/{id}";
  public const string getAllGradingPeriods = "/gradingPeriods";
  public const string getGradingPeriod = "/gradingPeriods/{id}";
  public const string getAllDemographics = "/demographics";
  public const string getDemographics = "/demographics/{id}";
  public const string getAllEnrollments = "/enrollments";
  public const string getEnrollment = "/enrollments/{id}";
  public const string getAllOrgs = "/orgs";
  public const string getOrg = "/orgs/{id}";
  public const string getAllSchools = "/schools";
  public const string getSchool = "/schools/{id}";
  public const string getAllStudents = "/students";
  public const string getStudent = "/students/{id}";
  public const string getAllTeachers = "/teachers";
  public const string getTeacher = "/teachers/{id}";
  public const string getAllTerms = "/terms";
  public const string getTerm = "/terms/{id}";
  public const string getAllUsers = "/users";
  public const string getUser = "/users/{id}";
  /// <summary>
  /// Nested paths use distinct placeholder names, e.g. {school_id} and {class_id}, so each must be
  /// replaced separately.
  /// </summary>
  public const string getCoursesForSchool = "/schools/{id}/courses";
  public const string getEnrollmentsForClassInSchool = "/schools/{school_id}/classes/{class_id}/enrollments";
  public const string getStudentsForClassInSchool = "/schools/{school_id}/classes/{class_id}/students";
  public const string getTeachersForClassInSchool = "/schools/{school_id}/classes/{class_id}/teachers";
  public const string getEnrollmentsForSchool = "/schools/{school_id}/enrollments";
  public const string getStudentsForSchool = "/schools/{school_id}/students";
  public const string getTeachersForSchool = "/schools/{school_id}/teachers";
  public const string getTermsForSchool = "/schools/{school_id}/terms";
  public const string getClassesForTerm = "/terms/{term_id}/classes";
  public const string getGradingPeriodsForTerm = "/terms/{term_id}/gradingPeriods";
  public const string getClassesForCourse = "/courses/{course_id}/classes";
  public const string getClassesForStudent = "/students/{student_id}/classes";
  public const string getClassesForTeacher = "/teachers/{teacher_id}/classes";
  public const string getClassesForSchool = "/schools/{school_id}/classes";
  public const string getClassesForUser = "/users/{user_id}/classes";
  public const string getStudentsForClass = "/classes/{class_id}/students";
  public const string getTeachersForClass = "/classes/{class_id}/teachers";
  public const string getAllResources = "/resources";
  public const string getResource = "/resources/{id}";
  public const string getResourcesForCourse = "/courses/{course_id}/resources";
  public const string getResourcesForClass = "/classes/{class_id}/resources";
  public const string getAllCategories = "/categories";
  public const string getCategory = "/categories/{id}";
  /// <summary>
  /// getCategory, deleteCategory and putCategory hold the same string; only the HTTP verb a caller
  /// picks tells them apart, and the same holds for lineItems and results.
  /// </summary>
  public const string deleteCategory = "/categories/{id}";
  public const string putCategory = "/categories/{id}";
  public const string getAllLineItems = "/lineItems";
  public const string getLineItem = "/lineItems/{id}";
  public const string deleteLineItem = "/lineItems/{id}";
  public const string putLineItem = "/lineItems/{id}";
  public const string getAllResults = "/results";
  public const string getResult = "/results/{id}";
  public const string deleteResult = "/results/{id}";
  public const string putResult = "/results/{id}";
  public const string getResultsForClass = "/classes/{class_id}/results";
  public const string getLineItemsForClass = "/classes/{class_id}/lineItems";
  public const string getResultsForLineItemForClass = "/classes/{class_id}/lineItems/{li_id}/results";
  public const string getResultsForStudentForClass = "/classes/{class_id}/students/{student_id}/results";
 }

 public enum OrgType {
  department,
  school,
  district,
  local,
  state,
  national
 }

 public enum RoleType {
  administrator,
  aide,
  guardian,
  parent,
  proctor,
  relative,
  student,
  teacher
 }

 public enum ScoreStatus {
  exempt,
  fully_graded,
  not_submitted,
  partially_graded,
  submitted
 }

 public enum SessionType {
  gradingPeriod,
  semester,
  schoolYear,
  term
 }

 public enum Severity {
  status,
  error,
  warning
 }

 public enum StatusType {
  active,
  tobedeleted,
  inactive
 }

 public enum GUIDRefType {
  academicSession,
  category,
  /// <summary>
  /// The @ prefix lets the C# keyword class serve as a member name; ToString still yields class
  /// without the @.
  /// </summary>
  @class,
  course,
  demographics,
  enrollment,
  gradingPeriod,
  lineItem,
  org,
  resource,
  result,
  student,
  teacher,
  term,
  user
 }
}
