/*
 * Loads homework timetable items from the homework API in the translator's current language.
 * Cached items are keyed by timetable id and admin server id. Items read from the cache are
 * ordered by their real start time before they are shown.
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
    public class HomeworkTimetableDataManager : BaseDataManager<TimetableItem>, IHomeworkTimetableDataManager
    {
        private readonly IHomeworkApi homeworkApi;


        public HomeworkTimetableDataManager(
            IHomeworkApi homeworkApi,
            IDataCache cache) : base(cache)
        {
            this.homeworkApi = homeworkApi;
        }

        protected override Task<TimetableItem[]> FetchRemoteData() => homeworkApi.GetHomework(Translator.Instance.Language.Name);

        /// <summary>
        /// For example, TimetableId 12 and AdminServerId 3 give "12_3", stored under the key
        /// "HomeworkTimetable_12_3".
        /// </summary>
        protected override string GetItemId(TimetableItem item) => $"{item.TimetableId}_{item.AdminServerId}";

        protected override async Task<System.Collections.Generic.IEnumerable<TimetableItem>> GetLocalData()
        {
            var items = await base.GetLocalData();

            // Only cached data is sorted here, and remote results keep the order the API returned.
            return items.OrderBy(i => i.TimeTableRealStartDateTime);
        }
    }
}
