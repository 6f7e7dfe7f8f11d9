/*
 * Parking data shapes. ParkingPlace describes a place in a parking system with its plate limit,
 * external id and auth key. ParkingPlate is one stored plate tied to a place id.
 * ParkingRegistration and Registration describe a user's registration, with creation and update
 * times and a NeedToBeUpdated flag.
 */
using System;
using System.Collections.Generic;
using Q = ELDANOR.Common;

namespace ELDANOR.Data.Models.Parking
{
    public class ParkingPlace
    {
        public int ID { get; set; }
        public Q.Parking System { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Stored as a number only; nothing here stops a place from holding more plates than this.
        /// </summary>
        public int MaxLicensePlates { get; set; }
        public string ExternalParkingPlaceID { get; set; }
        public string AuthKey { get; set; }
        public string ParkingPlaceName { get; set; }
    }

    public class ParkingPlate
    {
        public int ID { get; set; }
        public string LicensePlate { get; set; }
        public DateTime? WhenCreated { get; set; }
        public DateTime? WhenUpdated { get; set; }
        public int PlaceID { get; set; }
    }

    public class ParkingRegistration
    {
        public int Id { get; set; }
        public string RegNo { get; set; }

        /// <summary>
        /// Created and updated times exist both as strings, which start empty, and as nullable
        /// DateTimes, which start null; nothing here keeps the two forms in step.
        /// </summary>
        public string WhenUpdated { get; set; } = "";
        public DateTime? WhenCreatedDateTime { get; set; }

        public DateTime? WhenUpdatedDateTime { get; set; }

        public bool NeedToBeUpdated { get; set; }

        public string WhenCreated { get; set; } = "";
    }

    public class Registration
    {
        public int Parking_Users_ID { get; set; }
        public int? SLI_ID { get; set; }
        public string UserIDFromParkingSystem { get; set; }
        public string ExternalParkingPlaceID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Initialised to an empty list, so plates can be added without a null check after
        /// construction.
        /// </summary>
        public List<string> Plates { get; set; } = new List<string>();
        public DateTime? WhenCreated { get; set; }
        public DateTime? WhenUpdated { get; set; }        
        public int ParkingPlaces_ID { get; set; }
        public int ParkingAdminServers_ID { get; set; }
        public bool NeedToBeUpdated { get; set; }
        /// <summary>
        /// ValidFrom is a plain DateTime, reading as MinValue when unset, while ValidTo is nullable
        /// and may be absent.
        /// </summary>
        public DateTime ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public Q.Parking SystemType { get; set; }
    }
}
