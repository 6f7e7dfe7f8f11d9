using System.Collections.Generic;

namespace ELDANOR.App.Core.ViewModels.Grades
{
    /// <summary>
    /// The grades of one grade type, such as an external exam, under the type's description.
    /// </summary>
    public class GradesTypeWrapper
    {
        public GradesTypeWrapper(string header, List<GradeWrapper> grades)
        {
            Header = header;
            Grades = grades;
        }

        public string Header { get; }

        public List<GradeWrapper> Grades { get; }
    }
}
