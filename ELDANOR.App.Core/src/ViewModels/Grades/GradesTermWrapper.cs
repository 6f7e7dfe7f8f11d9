using System.Collections.Generic;

namespace ELDANOR.App.Core.ViewModels.Grades
{
    /// <summary>
    /// The grades due within one term, under the term's first and last day.
    /// </summary>
    public class GradesTermWrapper
    {
        public GradesTermWrapper(string term, List<GradeWrapper> gradesForTerm)
        {
            Term = term;
            GradesForTerm = gradesForTerm;
        }

        public string Term { get; }

        public List<GradeWrapper> GradesForTerm { get; }
    }
}
