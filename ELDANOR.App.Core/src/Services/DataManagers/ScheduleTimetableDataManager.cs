/*
 * Loads schedule timetable items from the timetable API in the translator's current language.
 * Cached items are keyed by timetable id and admin server id and ordered by real start time when
 * read back. A null API response is treated as an empty timetable.
 */
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.DataManagers;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.Services.DataManagers
{
    public class ScheduleTimetableDataManager : BaseDataManager<TimetableItem>,IScheduleTimetableDataManager
    {
        private readonly ITimetableApi timetableApi;

        public ScheduleTimetableDataManager(
            ITimetableApi timetableApi,
            IDataCache cache) : base(cache)
        {
            this.timetableApi = timetableApi;
        }

        protected override async Task<TimetableItem[]> FetchRemoteData()
        {
            // The empty array is not null, so FetchData still replaces the collection with it and
            // raises a remote CollectionChanged event.
            return await timetableApi.GetTimetable(Translator.Instance.Language.Name) ?? new TimetableItem[0];
        }

        /// <summary>
        /// For example, TimetableId 12 and AdminServerId 3 give the cache key
        /// "ScheduleTimetable_12_3".
        /// </summary>
        protected override string GetItemId(TimetableItem item) => $"{item.TimetableId}_{item.AdminServerId}";

        protected override async Task<System.Collections.Generic.IEnumerable<TimetableItem>> GetLocalData()
        {
            var items = await base.GetLocalData();

            return items.OrderBy(i => i.TimeTableRealStartDateTime);
        }
    }
}
