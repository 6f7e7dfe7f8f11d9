/*
 * Marks the span of one term by its start and end dates.
 */
using System;

namespace ELDANOR.Data.Models
{
    public class GradeItemTerm
    {
        public DateTime TermStart { get; set; }

        public DateTime TermEnd { get; set; }
    }
}
