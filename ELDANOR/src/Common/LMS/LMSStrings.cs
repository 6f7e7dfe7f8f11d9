/*
 * Holds SQL text fragments used to build queries over student, activity and course columns. Each
 * dictionary pairs a column name with either an empty string or a select expression that converts
 * a date with SQL Server style 105 (dd-mm-yyyy) and renames it. The "Index" dictionaries list the
 * renamed output names instead of the source names. The static constructor appends the site fields
 * to the user-site dictionaries, so those hold more than their initializers show.
 * ActivitySetNeedToBeUpdated and CourseSetNeedToBeUpdated build, for one chosen combination and
 * any table alias, expressions that mirror single branches of the CASE texts.
 */
using System.Collections.Generic;

namespace ELDANOR.Common.LMS
{
    public static class LMSStrings
    {
        /// <summary>
        /// Fourteen entries. Only the two date columns have an expression, and each renames its
        /// column to the name used in the Index dictionary.
        /// </summary>
        public static Dictionary<string, string> LMSIncludeStudentFieldsSites = new Dictionary<string, string>()
        {
            { "Aktivitet", "" },
            { "ActivityDisplayName", "" },
            { "Kort_Betegnelse", "" },
            { "ActivityDescription", "" },
            { "Aktivitet_LMS", "" },
            { "Activity_LMS_AllowRoll", "" },
            { "Aktiviteter_StartDato", "Convert(Date, Aktiviteter_StartDato, 105) As Activity_StartDate" },
            { "Aktiviteter_SlutDato", "Convert(Date, Aktiviteter_SlutDato, 105) As Activity_EndDate" },
            { "Skolefag", "" },
            { "Skolefag_Betegnelse", "" },
            { "Skolefag_Kort_Betegnelse", "" },
            { "CourseLevel", "" },
            { "SkoleFag_LMS", "" },
            { "Course_LMS_AllowRoll", "" },
        };
        /// <summary>
        /// Thirteen entries: the fields from the dictionary above under their output names, with
        /// Activity_StartDate and Activity_EndDate in place of the source date columns and without
        /// Aktivitet.
        /// </summary>
        public static Dictionary<string, string> LMSIncludeStudentFieldsSitesIndex = new Dictionary<string, string>()
        {
            { "ActivityDisplayName", "" },
            { "Kort_Betegnelse", "" },
            { "ActivityDescription", "" },
            { "Aktivitet_LMS", "" },
            { "Activity_LMS_AllowRoll", "" },
            { "Activity_StartDate", "" },
		    { "Activity_EndDate", "" },
            { "Skolefag", "" },
            { "Skolefag_Betegnelse", "" },
            { "Skolefag_Kort_Betegnelse", "" },
            { "CourseLevel", "" },
            { "SkoleFag_LMS", "" },
            { "Course_LMS_AllowRoll", "" },
        };
        /// <summary>
        /// Starts with five entries. After the static constructor runs it holds nineteen, because
        /// it gains all fourteen entries from LMSIncludeStudentFieldsSites.
        /// </summary>
        public static Dictionary<string, string> LMSIncludeStudentFieldsUsersSites = new Dictionary<string, string>()
        {
            { "StudieNr", "StudieNr As UserName" },
            { "StartDato", "Convert(Date, StartDato, 105) As StartDate" },
            { "SlutDato", "Convert(Date, SlutDato, 105) As EndDate" },
            { "RecordType", "" },
            { "TemplateNumber", "" }
        };
        /// <summary>
        /// Starts with only Aktivitet. The static constructor adds the thirteen entries of
        /// LMSIncludeStudentFieldsSitesIndex, giving fourteen.
        /// </summary>
        public static Dictionary<string, string> LMSIncludeStudentFieldsUsersSitesIndex1 = new Dictionary<string, string>()
        {
            { "Aktivitet", "" }
        };
        public static Dictionary<string, string> LMSIncludeStudentFieldsUsersSitesIndex2 = new Dictionary<string, string>()
        {
            { "UserName", "" },
            { "TemplateNumber", "" },
            { "Aktivitet", "" },
            { "StartDate", "" },
            { "EndDate", "" },
        };

        /// <summary>
        /// SQL CASE over the numeric column Activity1 with branches 0 to 8 reading the Students
        /// alias. With no ELSE, any other value gives NULL. Branches 0 and 6 do not wrap their
        /// column in IsNull, so a NULL column gives NULL there. The $@ string has no placeholders.
        /// </summary>
        public static string ActivityAddToTable1 = $@"
(Case 
when Activity1 = 0 then Students.Aktivitet
when Activity1 = 1 then IsNull(Students.Kort_Betegnelse, '')
when Activity1 = 2 then IsNull(Students.ActivityDescription, '')
when Activity1 = 3 then IsNull(Students.ActivityDescription, '') + ' (' + IsNull(Students.ActivityDisplayName, '') + ')' 
When Activity1 = 4 Then IsNull(Students.ActivityDisplayName, '') + ' ' + IsNull(Students.ActivityDescription, '') + ' (' + IsNull(Students.Kort_Betegnelse, '') + ')' 
when Activity1 = 5 then IsNull(Students.ActivityDescription, '') + ' (' + IsNull(Students.Kort_Betegnelse, '') + ')'
when Activity1 = 6 then Students.ActivityDisplayName
When Activity1 = 7 Then IsNull(Students.Aktivitet, '') + ' ' + IsNull(Students.ActivityDescription, '') + ' (' + IsNull(Students.Kort_Betegnelse, '') + ')' 
When Activity1 = 8 Then IsNull(Students.Aktivitet, '') + ' ' + IsNull(Students.Kort_Betegnelse, '') + ' (' + IsNull(Students.ActivityDisplayName, '') + ')' 
End)
";
        /// <summary>
        /// Built by replacing every "Activity1" with "Activity2". No other part of the text
        /// contains that substring. Static fields initialize in textual order, so this line must
        /// stay below ActivityAddToTable1, or Replace would run on null and throw.
        /// </summary>
        public static string ActivityAddToTable2 = ActivityAddToTable1.Replace("Activity1", "Activity2");

        /// <summary>
        /// Same pattern as ActivityAddToTable1 for the column Course1, with branches 0 to 13 and
        /// NULL for other values. Branch 0 joins Aktivitet and SkoleFag with '_' without IsNull, so
        /// it is NULL when either is NULL.
        /// </summary>
        public static string CourseAddToTable1 = $@"
(Case 
when Course1 = 0 then Students.Aktivitet + '_' + Students.SkoleFag
when Course1 = 1 then IsNull(Students.SkoleFag_Kort_betegnelse, '')
when Course1 = 2 then IsNull(Students.SkoleFag_betegnelse, '')
when Course1 = 3 then IsNull(Students.SkoleFag_betegnelse, '') + ' (' + IsNull(Students.ActivityDisplayName, '') + ')'
When Course1 = 4 Then IsNull(Students.SkoleFag, '') + ' ' + IsNull(Students.SkoleFag_betegnelse, '') + ' (' + IsNull(Students.SkoleFag_Kort_betegnelse, '') + ')'
when Course1 = 5 then IsNull(Students.SkoleFag_betegnelse, '') + ' (' + IsNull(Students.SkoleFag_Kort_betegnelse, '') + ')'
When Course1 = 6 Then IsNull(Students.ActivityDisplayName, '') + ' - ' + IsNull(Students.SkoleFag_betegnelse, '')
when Course1 = 7 then IsNull(Students.ActivityDisplayName, '') + ' - ' + IsNull(Students.SkoleFag_Kort_betegnelse, '')
when Course1 = 8 then IsNull(Students.Kort_Betegnelse, '') + ' ' + IsNull(Students.SkoleFag_Kort_betegnelse, '')
when Course1 = 9 then IsNull(Students.ActivityDescription, '') + ' ' + IsNull(Students.SkoleFag_Kort_betegnelse, '')
when Course1 = 10 then IsNull(Students.SkoleFag_Kort_betegnelse, '') + ' (' + IsNull(Students.ActivityDescription, '') + ')'
When Course1 = 11 Then IsNull(Students.SkoleFag, '') + ' ' + IsNull(Students.SkoleFag_betegnelse, '') + ' (' + IsNull(Students.ActivityDisplayName, '') + ')'
When Course1 = 12 Then IsNull(Students.ActivityDescription, '') + ' ' + IsNull(Students.SkoleFag_betegnelse, '')
when Course1 = 13 then IsNull(Students.SkoleFag_Kort_betegnelse, '') + ' (' + IsNull(Students.ActivityDisplayName, '') + ')'
End)
";
        /// <summary>
        /// Replacing "Course1" also rewrites text such as "Course1 = 10" to "Course2 = 10", which
        /// keeps every branch matching. Like ActivityAddToTable2, it depends on being declared
        /// after the text it copies.
        /// </summary>
        public static string CourseAddToTable2 = CourseAddToTable1.Replace("Course1", "Course2");

        /// <summary>
        /// Runs after all static field initializers, so every dictionary is already filled.
        /// Dictionary.Add throws on a duplicate key, which would surface as a
        /// TypeInitializationException the first time the class is used. Today no key overlaps.
        /// Keys compare case-sensitively, so "Skolefag" and "SkoleFag" would count as different
        /// keys.
        /// </summary>
        static LMSStrings()
        {
            foreach (KeyValuePair<string, string> item in LMSIncludeStudentFieldsSites)
            {
                // Copies keys and expressions unchanged, including the date conversions, so the
                // user-site field list also selects the activity fields.
                LMSIncludeStudentFieldsUsersSites.Add(item.Key, item.Value);
            }

            foreach (KeyValuePair<string, string> item in LMSIncludeStudentFieldsSitesIndex)
            {
                // Appends the output names after Aktivitet, so Index1 lists Aktivitet followed by
                // the site output columns.
                LMSIncludeStudentFieldsUsersSitesIndex1.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Returns a parenthesized SQL expression for one activity naming combination. TableName is
        /// placed as written before each column, so it must be an alias or table present in the
        /// surrounding query. Example: Description_DisplayName with "s" yields
        /// (IsNull(s.ActivityDescription, '') + ' (' + IsNull(s.ActivityDisplayName, '') + ')'). A
        /// row with "Math" and "M1" then reads "Math (M1)", and a NULL description gives " (M1)".
        /// </summary>
        public static string ActivitySetNeedToBeUpdated(ActivityCombinations ActivityCombination, string TableName)
        {
            switch (ActivityCombination)
            {
                case ActivityCombinations.ActivityID:
                    return $"({TableName}.Aktivitet)";
                case ActivityCombinations.ShortDescription:
                    return $"({TableName}.Kort_Betegnelse)";
                case ActivityCombinations.Description:
                    return $"({TableName}.ActivityDescription)";
                case ActivityCombinations.Description_DisplayName:
                    return $"(IsNull({TableName}.ActivityDescription, '') + ' (' + IsNull({TableName}.ActivityDisplayName, '') + ')')";
                case ActivityCombinations.DisplayName_Description_ShortDescription:
                    return $"(IsNull({TableName}.ActivityDisplayName, '') + ' ' + IsNull({TableName}.ActivityDescription, '') + ' (' + IsNull({TableName}.Kort_Betegnelse, '') + ')')";
                case ActivityCombinations.Description_ShortDescription:
                    return $"(IsNull({TableName}.ActivityDescription, '') + ' (' + IsNull({TableName}.Kort_Betegnelse, '') + ')')";
                case ActivityCombinations.DisplayName:
                    return $"({TableName}.ActivityDisplayName)";
                case ActivityCombinations.ActivityID_Description_ShortDescription:
                    return $"(IsNull({TableName}.Aktivitet, '') + ' ' + IsNull({TableName}.ActivityDescription, '') + ' (' + IsNull({TableName}.Kort_Betegnelse, '') + ')')";
                case ActivityCombinations.ActivityID_ShortDescription_DisplayName:
                    return $"(IsNull({TableName}.Aktivitet, '') + ' ' + IsNull({TableName}.Kort_Betegnelse, '') + ' (' + IsNull({TableName}.ActivityDisplayName, '') + ')')";
                // Any value without a case, including a number that is not a defined member,
                // throws. The message carries its name or its digits.
                default:
                    throw new System.NotSupportedException("Value not supported. Value = " + ActivityCombination.ToString());
            }
        }
        /// <summary>
        /// Course counterpart of ActivitySetNeedToBeUpdated over the same kinds of columns.
        /// Example: ActivityShortDescription_CourseShortDescription with "t" joins
        /// t.Kort_Betegnelse and t.SkoleFag_Kort_betegnelse with a space, each NULL turning into
        /// ''.
        /// </summary>
        public static string CourseSetNeedToBeUpdated(CourseCombinations CourseCombination, string TableName)
        {
            switch (CourseCombination)
            {
                // The three single-column cases here use no IsNull, so a NULL column gives NULL,
                // unlike the combined cases below.
                case CourseCombinations.ActivityID_CourseID:
                    return $"({TableName}.Aktivitet + '_' + {TableName}.Skolefag)";
                case CourseCombinations.CourseShortDescription:
                    return $"({TableName}.Skolefag_Kort_Betegnelse)";
                case CourseCombinations.CourseDescription:
                    return $"({TableName}.Skolefag_Betegnelse)";
                case CourseCombinations.CourseDescription_ActivityDisplayName:
                    return $"(IsNull({TableName}.SkoleFag_betegnelse, '') + ' (' + IsNull({TableName}.ActivityDisplayName, '') + ')')";
                case CourseCombinations.CourseID_Description_ShortDescription:
                    return $"(IsNull({TableName}.SkoleFag, '') + ' ' + IsNull({TableName}.SkoleFag_betegnelse, '') + ' (' + IsNull({TableName}.SkoleFag_Kort_betegnelse, '') + ')')";
                case CourseCombinations.CourseDescription_CourseShortDescription:
                    return $"(IsNull({TableName}.SkoleFag_betegnelse, '') + ' (' + IsNull({TableName}.SkoleFag_Kort_betegnelse, '') + ')')";
                case CourseCombinations.Activity_CourseDescription:
                    return $"(IsNull({TableName}.ActivityDisplayName, '') + ' - ' + IsNull({TableName}.SkoleFag_betegnelse, ''))";
                case CourseCombinations.Activity_CourseShortDescription:
                    return $"(IsNull({TableName}.ActivityDisplayName, '') + ' - ' + IsNull({TableName}.SkoleFag_Kort_betegnelse, ''))";
                case CourseCombinations.ActivityShortDescription_CourseShortDescription:
                    return $"(IsNull({TableName}.Kort_Betegnelse, '') + ' ' + IsNull({TableName}.SkoleFag_Kort_betegnelse, ''))";
                case CourseCombinations.ActivityDescription_CourseShortDescription:
                    return $"(IsNull({TableName}.ActivityDescription, '') + ' ' + IsNull({TableName}.SkoleFag_Kort_betegnelse, ''))";
                case CourseCombinations.CourseShortDescription_ActivityDescription:
                    return $"(IsNull({TableName}.SkoleFag_Kort_betegnelse, '') + ' (' + IsNull({TableName}.ActivityDescription, '') + ')')";
                case CourseCombinations.CourseID_Description_ActivityDisplayName:
                    return $"(IsNull({TableName}.SkoleFag, '') + ' ' + IsNull({TableName}.SkoleFag_betegnelse, '') + ' (' + IsNull({TableName}.ActivityDisplayName, '') + ')')";
                case CourseCombinations.ActivityDescription_CourseDescription:
                    return $"(IsNull({TableName}.ActivityDescription, '') + ' ' + IsNull({TableName}.SkoleFag_betegnelse, ''))";
                case CourseCombinations.CourseShortDescription_Activity:
                    return $"(IsNull({TableName}.SkoleFag_Kort_betegnelse, '') + ' (' + IsNull({TableName}.ActivityDisplayName, '') + ')')";
                default:
                    throw new System.NotSupportedException("Value not supported. Value = " + CourseCombination.ToString());
            }
        }
    }
}
