/*
 * Plain data holder for a free-text reason linked to two string IDs, with its creation time as a
 * DateTime.
 */
using System;

namespace ELDANOR.Data.Models.Absence
{
    public class StudentReason
    {
        public long ID { get; set; }
        public string Reason { get; set; }
        public string SkemaBrikkerAdminServers_ID { get; set; }
        public string SkemaBegivenhed_ID { get; set; }
        public DateTime WhenCreated { get; set; }
    }
}
