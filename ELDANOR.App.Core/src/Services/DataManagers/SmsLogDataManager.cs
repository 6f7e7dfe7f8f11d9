/*
 * Loads the SMS log from the SMS API. Before caching, it drops items that share an id built from
 * the SMS id and submit time, so building the cache dictionary does not throw on duplicates.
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
    public class SmsLogDataManager : BaseDataManager<SmsLogItem>, ISmsLogDataManager
    {
        private readonly ISmsApi smsApi;

        public SmsLogDataManager(
            ISmsApi smsApi,
            IDataCache cache) : base(cache)
        {
            this.smsApi = smsApi;
        }

        protected override Task<SmsLogItem[]> FetchRemoteData() => smsApi.GetSmsLog();

        protected override async Task SaveLocalData(SmsLogItem[] models)
        {
            var expiry = Time.Now.AddDays(1);

            // Grouping by id keeps only the first item of each group. Two items with SMS_ID 5 and
            // the same WhenSubmitted are cached once, while the in-memory collection still holds
            // both.
            var items = models
                .GroupBy(GetItemId)
                .Select(t => t.First())
                .ToArray()
                .ToDictionary(t => GetTypePrefix() + "_" + GetItemId(t));

            await Cache.InsertObjects(items, expiry);
        }

        protected override string GetItemId(SmsLogItem item)
        {
            // A null SMS_ID becomes "N/A", so such items differ only by submit time.
            return $"{item.SMS_ID?.ToString() ?? "N/A"}_{item.WhenSubmitted}";
        }
    }
}
