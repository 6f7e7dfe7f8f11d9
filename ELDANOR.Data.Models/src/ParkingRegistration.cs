/*
 * Records one registration number with an id, creation and update times kept both as nullable
 * DateTime values and as strings, and a flag marking it as needing an update.
 */
using System;

namespace ELDANOR.Data.Models
{
    public class ParkingRegistration
    {
        /// <summary>
        /// privat kod
        /// </summary>
        public int Id { get; set; }
        public string RegNo { get; set; }
        public DateTime? WhenCreatedDateTime { get; set; }
        public DateTime? WhenUpdatedDateTime { get; set; }
        /// <summary>
        /// Används i Datalagringen
        /// </summary>
        public string WhenUpdated { get; set; } = "";
        public string WhenCreated { get; set; } = "";

        public bool NeedToBeUpdated { get; set; }

    }
}
