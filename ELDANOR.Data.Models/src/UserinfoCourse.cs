/*
 * One course of a user: activity code, description, and start and end dates that are null when not
 * set.
 */
using System;

namespace ELDANOR.Data.Models
{
    public class UserinfoCourse
    {
        public string Activity { get; set; }

        public string Description { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
