/*
 * Display settings for the timetable view. By default work hours run from 08:00 to 15:00, the view
 * opens in WeekView, and both scrolling to the hour and showing times on blocks are on.
 */
namespace ELDANOR.Data.Models
{
    public class TimetableSettings
    {
        /// <summary>
        /// Hours are text in HH:mm form; nothing here parses or checks them.
        /// </summary>
        public string StartWorkHour { get; set; } = "08:00";

        public string EndWorkHour { get; set; } = "15:00";

        public bool SaturdayOffHour { get; set; }

        public bool SundayOffHour { get; set; }

        public string StartupView { get; set; } = "WeekView";

        public bool ScrollToOnHour { get; set; } = true;

        public bool ShowTimeOnBlocks { get; set; } = true;
    }
}
