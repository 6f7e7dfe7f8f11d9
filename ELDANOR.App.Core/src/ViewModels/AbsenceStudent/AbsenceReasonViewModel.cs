using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Absence;

namespace ELDANOR.App.Core.ViewModels.AbsenceStudent
{
    /// <summary>
    /// A student's reason for one absence, or for every lesson of that day whose reason may still
    /// be edited.
    /// </summary>
    public class AbsenceReasonViewModel : BaseViewModel
    {
        private readonly IAbsenceApi absenceApi;

        private IAbsenceTimetable item;
        private IAbsenceTimetable[] dayItems = new IAbsenceTimetable[0];
        private Func<Task> onSaved;
        private string newAbsenceReason;
        private bool wholeDay;

        public AbsenceReasonViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IAbsenceApi absenceApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.absenceApi = absenceApi;
        }

        /// <summary>
        /// item is the lesson tapped; items are the lessons of the same day (item may be among
        /// them). Each lesson decides from its own settings whether its reason may be edited.
        /// onSaved runs after a successful save, before the page closes.
        /// </summary>
        public void Init(IAbsenceTimetable item, IAbsenceTimetable[] items, AbsenceSettings settings, Func<Task> onSaved)
        {
            this.item = item;
            this.onSaved = onSaved;

            // Only lessons whose reason may still be edited take part in "whole day"; the tapped
            // lesson always comes first.
            dayItems = new[] { item }
                .Concat((items ?? new IAbsenceTimetable[0]).Where(i => i.CanEditAbsence
                                                                      && i.StartTime != item.StartTime))
                .ToArray();

            wholeDay = false;
            newAbsenceReason = item.AbsenceReason;

            OnPropertyChanged(nameof(ShowWholeDay));
            OnPropertyChanged(nameof(WholeDay));
            OnPropertyChanged(nameof(TimetableItems));
            OnPropertyChanged(nameof(NewAbsenceReason));
            OnPropertyChanged(nameof(ChangesMade));
        }

        public string NewAbsenceReason
        {
            get => newAbsenceReason;
            set
            {
                if (!SetProperty(ref newAbsenceReason, value)) return;

                OnPropertyChanged(nameof(ChangesMade));
            }
        }

        /// <summary>
        /// Offered only when another lesson of that day can take the same reason.
        /// </summary>
        public bool ShowWholeDay => dayItems.Length > 1;

        public bool WholeDay
        {
            get => wholeDay;
            set
            {
                if (!SetProperty(ref wholeDay, value)) return;

                OnPropertyChanged(nameof(TimetableItems));
                OnPropertyChanged(nameof(ChangesMade));
            }
        }

        public string WholeDayDescription => Translate("AbsenceReasonWholeDay");

        /// <summary>
        /// The lessons the reason is saved for.
        /// </summary>
        public IAbsenceTimetable[] TimetableItems => WholeDay ? dayItems : dayItems.Take(1).ToArray();

        /// <summary>
        /// True while any listed lesson has another reason than the one typed, so switching on
        /// "whole day" can make saving worth while without editing the text.
        /// </summary>
        public bool ChangesMade => TimetableItems.Any(i => !string.Equals(i.AbsenceReason ?? string.Empty,
                                                                          NewAbsenceReason ?? string.Empty,
                                                                          StringComparison.Ordinal));

        /// <summary>
        /// True when the server took the reason; the lessons then show it as well.
        /// </summary>
        public async Task<bool> SaveChanges()
        {
            if (!ChangesMade || !ReadyToRunWebservice())
                return false;

            var targets = TimetableItems;
            var reason = NewAbsenceReason ?? string.Empty;

            var timetableItems = targets.Select(t =>
            {
                var timetableItem = t.GetTimetableItem();
                timetableItem.AbsenceReason = reason;
                return timetableItem;
            }).ToArray();

            try
            {
                await absenceApi.CreateAbsenceReason(timetableItems).LongRunLoading(this);
            }
            catch (ELDANORException e)
            {
                EldanorApp.LogAnalytic("AbsenceReason Save", new Dictionary<string, string> { { "Failed", e.ExceptionCode.ToString("G") } });
                LoadFirstStage(e.ExceptionCode);
                return false;
            }

            foreach (var target in targets)
                target.AbsenceReason = reason;

            EldanorApp.LogAnalytic("AbsenceReason Save", new Dictionary<string, string> { { "Count", targets.Length.ToString() } });
            OnPropertyChanged(nameof(ChangesMade));

            if (onSaved != null)
                await onSaved();

            return true;
        }
    }
}
