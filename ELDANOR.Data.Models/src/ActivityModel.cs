#if !PORTOWNER
using System.Diagnostics;

namespace ELDANOR.Data.Models
{
    public class ActivityModel
    {
        public string Activity { get; set; }

        public CourseActivityModel[] CourseActivityTable { get; set; }
    }
}
#endif
