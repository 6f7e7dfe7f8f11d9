/*
 * Lists one day's timetable entries from the schedule data manager. Init asks that manager to
 * fetch only when the web service may be used. Refresh turns the manager's collection into wrapped
 * items, drops all-day and multi-day events, and stores the rest in TimetableItemsWrap.
 * SelectedItems filters that array to the calendar day of SelectedDate, and both setters raise its
 * change notification. Focus attaches the collection-changed handler and rebuilds the list;
 * Unfocused detaches it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.DataManagers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.General;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.App.Core.Services.DataManagers;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.Homework
{
    public class HomeworkSelectTimetableViewModel : BaseViewModel, ITimetableSelectViewModel
    {
        private readonly IScheduleTimetableDataManager scheduleDataManager;
        private DateTime? selectedDate;
        /// <summary>
        /// Starts as an empty array rather than null, so Focused can call Any on it before the
        /// first Refresh.
        /// </summary>
        private IBaseTimetable[] timetableItemsWrap = new IBaseTimetable[0];

        public HomeworkSelectTimetableViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService
            , IEventAggregator eventAggregator, IScheduleTimetableDataManager scheduleDataManager) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator) {
            this.scheduleDataManager = scheduleDataManager;
        }

        protected override async Task Init() {
            if (!ReadyToRunWebservice())
                return;
            await scheduleDataManager.FetchData();
        }

        public DateTime? SelectedDate {
            // Never returns null: an unset date reads as today.
            get => selectedDate ?? DateTime.Today;
            set {
                if (Nullable.Equals(selectedDate, value))
                    return;
                // Null is compared before the substitution, so setting null while already unset
                // changes nothing; otherwise null is stored as today's date.
                if (value == null)
                    value = DateTime.Today;
                selectedDate = value;
                OnPropertyChanged(nameof(SelectedItems));
                OnPropertyChanged(nameof(SelectedDate));
            }
        }

        public IBaseTimetable[] SelectedItems {
            get {
                var date = SelectedDate;
                if (date == null)
                    return null;
                // Only the date parts are compared, so an entry starting at 14:00 matches whatever
                // time of day SelectedDate carries.
                return TimetableItemsWrap.Where(w => w.StartTime.Date == date.Value.Date).ToArray();

            }
        }

        public IBaseTimetable[] TimetableItemsWrap {
            get => timetableItemsWrap;
            private set {
                if (Equals(timetableItemsWrap, value))
                    return;
                timetableItemsWrap = value;
                OnPropertyChanged(nameof(SelectedItems));
                OnPropertyChanged(nameof(TimetableItemsWrap));
            }
        }

        public override void Focused() {
            base.Focused();
            scheduleDataManager.CollectionChanged += RefreshCollection;
            // The list is built on every focus, so changes made while unfocused are shown; updates
            // while focused come from CollectionChanged.
            var any = TimetableItemsWrap.Any();
            Refresh();
            // The any flag was read before Refresh, so LoadFinalStage runs here only when the list
            // was empty on entering focus.
            if (!any) {
                LoadFinalStage();
            }
        }

        public override void Unfocused() {
            base.Unfocused();
            scheduleDataManager.CollectionChanged -= RefreshCollection;
        }

        private async void RefreshCollection(object sender, CollectionChangedArgs<TimetableItem> e) {
            if(!IsFocused)
                return;
            if (e.LocalData) {
                Refresh();
            } else {
                await ShowLoadingFor(() => Refresh());
            }
            // LoadFinalStage follows every handled change, local or remote, once the refresh has
            // been started.
            LoadFinalStage();
        }

        private async void Refresh() {
            var arr = scheduleDataManager.Collection;

            var itemsWrap = JsonHandler.ParseHomeworkTimetableWrap(arr, AuthService);
            // Entries flagged as all-day or spanning several days are removed before the array is
            // built.
            itemsWrap.RemoveAll(x => {
                var item = x.GetTimetableItem();
                return item.AllDayEvent || item.MultipleDayEvent;
            });
            foreach (var itemWrap in itemsWrap) {
                // Turns HTML line breaks into newlines for the plain text view; a null
                // EldanorHomework would throw here.
                itemWrap.EldanorHomework = itemWrap.EldanorHomework.Replace("<br>", "\r\n");
                // The homework icon is turned off for every entry in this list.
                itemWrap.ShowHomeworkIcon = false;
            }
            // The array is built on a worker thread and assigned back on the calling thread, so the
            // change notifications come from that thread.
            TimetableItemsWrap = await Task.Run(() => itemsWrap.ToArray());
        }
    }
}
