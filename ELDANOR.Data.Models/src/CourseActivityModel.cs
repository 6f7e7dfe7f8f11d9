#if !PORTOWNER
using System;

namespace ELDANOR.Data.Models
{
    public class CourseActivityModel
    {
        private decimal _AbsencePercent;

        public string StudentName { get; set; }

        public int AvailableMinutes { get; set; }

        public int AbsenceMinutes { get; set; }

        public decimal AbsencePercent
        {
            get
            {
                return Decimal.Round(_AbsencePercent, 2);
            }
            set
            {
                _AbsencePercent = value;
            }
        }
    }
}
#endif
