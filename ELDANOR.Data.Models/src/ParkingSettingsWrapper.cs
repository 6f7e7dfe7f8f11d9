/*
 * Groups two settings lists. Both stay null until assigned.
 */
using System.Collections.Generic;

namespace ELDANOR.Data.Models
{
    public class ParkingSettingsWrapper
    {
        public List<ApcoaSettings> ApcoaSettings { get; set; }
        public List<ParkZoneSettings> ParkZoneSettings { get; set; }
    }
}
