/*
 * Shows the SMS send log grouped by submission time. Init asks the data manager to fetch, and
 * while the view is focused it listens to the manager's CollectionChanged and rebuilds Logs from
 * the manager's Collection, unsubscribing when unfocused. SmsLogItemsWrapper holds one group and
 * counts its items by Status: 2 is success, 3 is pending and any other value is failed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.DataManagers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Services.DataManagers;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.Sms
{
    public class SmsLogViewModel : Base.BaseViewModel
    {
        private readonly ISmsLogDataManager logDataManager;
        public ObservableRangeCollection<SmsLogItemsWrapper> Logs { get; } = new ObservableRangeCollection<SmsLogItemsWrapper>();

        public SmsLogViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, ISmsLogDataManager logDataManager,
            Events.IEventAggregator eventAggregator) : base(
            deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.logDataManager = logDataManager;
        }

        /// <summary>
        /// Both depend on Logs, so they change as Refresh fills or clears it.
        /// </summary>
        public override bool ShowView => HasInitialized && Logs.Count > 0;
        public override bool ShowEmptyState => HasInitialized && Logs.Count <= 0;

        protected override async Task Init()
        {
            try
            {
                await logDataManager.FetchData();
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);
            }
        }

        public override void Focused()
        {
            base.Focused();
            // Subscribing on each focus and unsubscribing in Unfocused keeps a single handler
            // attached.
            logDataManager.CollectionChanged += RefreshCollection;
            
            // The list is built here on every focus, so changes made while unfocused are shown;
            // updates while focused come through RefreshCollection.
            if (!Logs.Any())
            {
                // Refresh fills Logs before its first await, so LoadFinalStage already sees the
                // new items; only the iPhone step runs later.
                Refresh();
                LoadFinalStage();
            }
            else
                Refresh();
        }

        public override void Unfocused()
        {
            base.Unfocused();
            logDataManager.CollectionChanged -= RefreshCollection;
        }

        private async void RefreshCollection(object sender, CollectionChangedArgs<SmsLogItem> e)
        {
            // Ignores events that arrive while the view is not focused.
            if (!IsFocused)
                return;
            
            // Changes from local data rebuild at once; others rebuild inside ShowLoadingFor.
            if (e.LocalData)
                Refresh();
            else
                await ShowLoadingFor(Refresh);
            LoadFinalStage();
        }

        private async void Refresh()
        {
            // Takes a list copy of the manager's collection before grouping, since GenerateItems
            // yields lazily.
            var items = SmsLogItemsWrapper.GenerateItems(logDataManager.Collection.ToList());
            if (Logs.Any())
                Logs.Clear();
            
            Logs.AddRange(items, NotifyCollectionChangedAction.Add);

            // After 100 ms, adds and removes a throwaway one-item wrapper, which raises two extra
            // change notifications; it needs one item because the constructor rejects empty
            // arrays.
            if (DeviceInfo.DevicePlatform == Common.PhoneTypeClass.Iphone)
            {
                await Task.Delay(100);
                var temp = new SmsLogItemsWrapper(new[] {new SmsLogItem()});
                Logs.Add(temp);
                Logs.Remove(temp);
            }
        }
    }

    public class SmsLogItemsWrapper : ViewModel
    {
        /// <summary>
        /// Must contain atleast 1 item
        /// </summary>
        /// <param name="items"></param>
        /// <exception cref="InvalidOperationException"></exception>
        public SmsLogItemsWrapper(SmsLogItem[] items)
        {
            // GenerateItems never hits this, because every group from GroupBy has at least one
            // item.
            if (items is null || !items.Any())
                throw new InvalidOperationException("Missing SMS log items");
            
            Items = items;
        }
        
        public SmsLogItem[] Items { get; }
        /// <summary>
        /// Submitted and Message come from the first item only; all items in a group share
        /// WhenSubmitted.
        /// </summary>
        public string Submitted => Items?.FirstOrDefault()?.WhenSubmitted.ToEldanorString();
        public string Message => Items?.FirstOrDefault()?.Message;
        public int SuccessCount => Items?.Count(i => i.Status == 2) ?? 0;
        /// <summary>
        /// Any status other than 2 or 3 counts as failed; for statuses {2, 3, 5} the counts are
        /// success 1, pending 1 and failed 1.
        /// </summary>
        public int FailedCount => Items?.Count(i => i.Status != 2 && i.Status != 3)  ?? 0;
        public int PendingCount => Items?.Count(i => i.Status == 3)  ?? 0;
        /// <summary>
        /// True when at least one item in the group is confidential.
        /// </summary>
        public bool Confidential => Items?.Any(i => i.Confidential) ?? false;

        public static IEnumerable<SmsLogItemsWrapper> GenerateItems(List<SmsLogItem> logItems)
        {
            // Groups by exact WhenSubmitted equality, in the order each time first appears, so
            // items differing by any tick form separate groups.
            var items = logItems.GroupBy(i => i.WhenSubmitted).ToArray();

            foreach (var item in items)
            {
                var arr = item.ToArray();
                yield return new SmsLogItemsWrapper(arr);
            }
        }
    }
}
