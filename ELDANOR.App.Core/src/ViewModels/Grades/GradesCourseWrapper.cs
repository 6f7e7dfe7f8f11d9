using System.Collections.Generic;

namespace ELDANOR.App.Core.ViewModels.Grades
{
    /// <summary>
    /// The grades of one course, under the course's description.
    /// </summary>
    public class GradesCourseWrapper
    {
        public GradesCourseWrapper(string courseDescription, List<GradeWrapper> gradesForCourse)
        {
            CourseDescription = courseDescription;
            GradesForCourse = gradesForCourse;
        }

        public string CourseDescription { get; }

        public List<GradeWrapper> GradesForCourse { get; }
    }
}
