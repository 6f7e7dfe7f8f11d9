/*
 * Flat record for one grade. It holds a due date, ids, education and course data, the grade value
 * with its scale and type, the evaluation form, a comment and ECTS. Most text fields come with
 * description and short description variants.
 */
using System;

namespace ELDANOR.Data.Models
{

    /// <summary>
    /// GradeSettings.UseColumns must match these property names, so renaming a property here breaks
    /// that match.
    /// </summary>
    public class GradeItem
    {
        public DateTime DueDate { get; set; }

        public string GradesId { get; set; }

        public int GradesAdminServersId { get; set; }

        public string EducationNumber { get; set; }

        public string EducationDescription { get; set; }

        public string EducationShortDescription { get; set; }

        public string Course { get; set; }

        public string CourseLevel { get; set; }

        public string CourseDescription { get; set; }

        public string CourseShortDescription { get; set; }

        public string GradeValue { get; set; }

        public string GradeValueDescription { get; set; }

        public string GradeScale { get; set; }

        public string GradeScaleDescription { get; set; }

        public string GradeScaleShortDescription { get; set; }

        public string GradeType { get; set; }

        public string GradeTypeDescription { get; set; }

        public string GradeTypeShortDescription { get; set; }

        public string Evaluation { get; set; }

        public string EvaluationForm { get; set; }

        public string EvaluationFormDescription { get; set; }

        public string EvaluationFormShortDescription { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// ECTS is a string, so a caller that needs a number must parse it.
        /// </summary>
        public string ECTS { get; set; }
    }
}
