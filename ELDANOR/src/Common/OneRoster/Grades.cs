using System.Collections.Generic;

namespace ELDANOR.Common.OneRoster
{
    /// <summary>
    /// Hardcoded Grades defined by the OneRoster specification, which ELDANOR uses.
    /// </summary>
    public class Grades
    {
        /// <summary>
        /// List of the possible grades.
        /// </summary>
        public static ICollection<string> Members = new HashSet<string>()
        {
            "IT",
            "PR",
            "PK",
            "TK",
            "KG",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "PS",
            "UG",
            "Other"
        };

    }
}
