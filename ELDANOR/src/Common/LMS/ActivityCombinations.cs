/*
 * Two enums list the ways an activity's or a course's fields can be joined into one text. Each
 * member carries a readable label through DescriptionAttribute and a list of programs through
 * AllowedELDANORPrograms. Every member in both enums allows the same two programs, itslearning and
 * Office365Teams. Members take implicit integer values in declaration order, starting at zero, so
 * inserting or reordering members shifts the numbers of every member after them.
 */
using System.ComponentModel;
using ELDANOR.EnumAttributes;

namespace ELDANOR.Common.LMS
{
    /// <summary>
    /// ActivityCombinations
    /// </summary>
    public enum ActivityCombinations
    {        
        /// <summary>
        /// ActivityID has the value 0. In the member names below, underscores separate the parts in
        /// the order the label shows them, and the label wraps a later part in parentheses.
        /// </summary>
        [Description("Activity id")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        ActivityID,
        /// <summary>
        /// ShortDescription has the value 1 and names a single field, with no combination.
        /// </summary>
        [Description("Short description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        ShortDescription,
        [Description("Description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        Description,
        /// <summary>
        /// Where a member name has DisplayName, its label says Activity. Here
        /// Description_DisplayName becomes "Description (Activity)", with the display name in
        /// parentheses after the description.
        /// </summary>
        [Description("Description (Activity)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        Description_DisplayName,
        [Description("Activity Activity description (Short description)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        DisplayName_Description_ShortDescription,
        [Description("Activity description (Short description)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        Description_ShortDescription,
        /// <summary>
        /// DisplayName has the value 6, and its label is the single word "Activity".
        /// </summary>
        [Description("Activity")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        DisplayName,
        [Description("Activity id Activity description (Short description)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        ActivityID_Description_ShortDescription,
        /// <summary>
        /// This last member has the value 8. Members added after it leave the values 0 to 8
        /// unchanged.
        /// </summary>
        [Description("Activity id Short description (Activity)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        ActivityID_ShortDescription_DisplayName
    }

    /// <summary>
    /// CourseCombinations
    /// </summary>
    public enum CourseCombinations
    {
        /// <summary>
        /// CourseCombinations restarts at 0, so its numbers overlap those of ActivityCombinations.
        /// Only the enum type tells which list a stored number belongs to.
        /// </summary>
        [Description("Activity id Course id")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        ActivityID_CourseID,
        [Description("Course Short description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        CourseShortDescription,
        [Description("Course description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        CourseDescription,
        /// <summary>
        /// The ActivityDisplayName part shows as "(Activity)" in the label, matching the
        /// DisplayName convention used in ActivityCombinations.
        /// </summary>
        [Description("Course description (Activity)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        CourseDescription_ActivityDisplayName,
        [Description("Course id Description (Short description)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        CourseID_Description_ShortDescription,
        [Description("Course description (Course short description)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        CourseDescription_CourseShortDescription,
        /// <summary>
        /// The Activity_ prefix in this name matches the label's leading word "Activity", followed
        /// by the course description.
        /// </summary>
        [Description("Activity Course description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        Activity_CourseDescription,
        [Description("Activity Course short description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        Activity_CourseShortDescription,
        [Description("Activity short description Course short description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        ActivityShortDescription_CourseShortDescription,
        [Description("Activity description Course short description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        ActivityDescription_CourseShortDescription,
        [Description("Course short description (Activity description)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        CourseShortDescription_ActivityDescription,
        [Description("Course id Description (Activity)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        CourseID_Description_ActivityDisplayName,
        [Description("Activity description Course description")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        ActivityDescription_CourseDescription,
        /// <summary>
        /// This last member has the value 13. Its name ends in Activity where others say
        /// ActivityDisplayName, yet its label uses the same "(Activity)" form.
        /// </summary>
        [Description("Course short description (Activity)")]
        [AllowedELDANORPrograms(ELDANORPrograms.itslearning, ELDANORPrograms.Office365Teams)]
        CourseShortDescription_Activity
    }
}
