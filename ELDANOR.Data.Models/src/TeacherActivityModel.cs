#if !PORTOWNER
using System;
using System.Diagnostics;

namespace ELDANOR.Data.Models
{
    public class TeacherActivityModel
    {
        public string Activity { get; set; }

        public string Description { get; set; }

        public DateTime LastDate { get; set; }

        public string ActivityType { get; set; }

        public string IsFavourite { get; set; }
    }
}
#endif
