using System.Collections.Generic;
using System.Linq;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using Newtonsoft.Json;

namespace ELDANOR.App.Core.Resources.JsonParse
{
    /// <summary>
    /// Reads stored and downloaded JSON, and wraps timetable items in the models the views bind
    /// to.
    /// </summary>
    public static class JsonHandler
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// One absence model per item, in the order given, all sharing the same settings.
        /// </summary>
        public static List<IAbsenceTimetable> ParseAbsenceTimetableWrap(IEnumerable<TimetableItem> items, AbsenceSettings settings, IAuthService authService)
        {
            return items.Select(item => (IAbsenceTimetable)new AbsenceTimetableItemModel(item, settings, authService)).ToList();
        }

        /// <summary>
        /// One homework model per item, in the order given.
        /// </summary>
        public static List<IHomeworkTimetable> ParseHomeworkTimetableWrap(IEnumerable<TimetableItem> items, IAuthService authService)
        {
            return items.Select(item => (IHomeworkTimetable)new TimetableItemModel(item, authService)).ToList();
        }
    }
}
