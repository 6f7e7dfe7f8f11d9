/*
 * Defines parking data shapes: envelopes carrying an error status and message around one Data item
 * or a list of them, user details, connection settings, and a link record.
 */
using System;
using System.Collections.Generic;

namespace ELDANOR.Data.Models.Parking
{
    public class CityParkingResponse
    {
        /// <summary>
        /// Response and ListResponse differ only in holding a single Data or a List of Data, so a
        /// one-item reply fits Response and a multi-item reply fits ListResponse.
        /// </summary>
        public class Response
        {
            public string error_status { get; set; }
            public string error_message { get; set; }
            public Data data { get; set; }
        }
        public class ListResponse
        {
            public string error_status { get; set; }
            public string error_message { get; set; }
            public List<Data> data { get; set; }
        }

        public class Data
        {
            public string response_key { get; set; }
            public string response_message { get; set; }
            public string reference_id { get; set; }
            public CityParkingUser basic_info { get; set; }
            public Days_Info days_info { get; set; }
        }
        /// <summary>
        /// Holds a weekdays string and up to two from/to time windows, all kept as plain strings
        /// with no format checked here.
        /// </summary>
        public class Days_Info
        {
            public string weekdays { get; set; }
            public string from_time_1 { get; set; }
            public string to_time_1 { get; set; }
            public string from_time_2 { get; set; }
            public string to_time_2 { get; set; }
        }
    }

    public class CityParkingUser
    {
        public string registration_no { get; set; }
        public string other_numberplates { get; set; }
        public string user_name { get; set; }
        public DateTime from_time { get; set; }
        /// <summary>
        /// from_time is a non-nullable DateTime while to_time may be null, so a user record can
        /// have a start without an end.
        /// </summary>
        public DateTime? to_time { get; set; }
        public string note { get; set; }
        public string email_notification { get; set; }
        public string email_address { get; set; }
        public string notify_by_sms { get; set; }
        public string phone_no { get; set; }
        public string holyday_invalid { get; set; }
        public string department { get; set; }
        public int duration { get; set; }
        public string reference_id { get; set; }
        /// <summary>
        /// always_active is a nullable int and can be left out, while duration always holds a
        /// number, zero by default.
        /// </summary>
        public int? always_active { get; set; }
        public string id_number { get; set; }
    }

    /// <summary>
    /// Pairs a company key, password and auth key with a SystemType from ELDANOR.Common.Parking.
    /// Nothing is initialised, so its strings start as null.
    /// </summary>
    public class ParkingConnectionSettings
    {
        public int ID { get; set; }
        public string CompanyKey { get; set; }
        public string Password { get; set; }
        public ELDANOR.Common.Parking SystemType { get; set; }
        public string AuthKey { get; set; }
    }

    /// <summary>
    /// Behövs en sådan här mellantabell för att som sedan kopplas till Eldanor.Parkingtabellen
    /// </summary>
    public class ParkingUserSettingNew
    {
        /// <summary>
        /// Kopplas till parkzonsettingsid i Eldanor.Parkingtabellen
        /// </summary>
        public int ParkingPlaces_ID { get; set; }

        /// <summary>
        /// Kopplas till apcoasettingsid i Eldanor.Parkingtabellen
        /// </summary>
        public int ParkingAdminServers_ID { get; set; }
        public string Description { get; set; }
        public ELDANOR.Common.Parking SystemType { get; set; }
    }
}
