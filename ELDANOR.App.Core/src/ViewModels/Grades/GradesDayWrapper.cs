using System.Collections.Generic;

namespace ELDANOR.App.Core.ViewModels.Grades
{
    /// <summary>
    /// The grades given on one day, under that day's date.
    /// </summary>
    public class GradesDayWrapper
    {
        public GradesDayWrapper(string bindingDate, List<GradeWrapper> gradesForDate)
        {
            BindingDate = bindingDate;
            GradesForDate = gradesForDate;
        }

        public string BindingDate { get; }

        public List<GradeWrapper> GradesForDate { get; }
    }
}
