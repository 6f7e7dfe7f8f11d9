/*
 * Loads the timetable, plus absence settings when the Absence licence is held, through a
 * ViewModelLoader. The loaded entries are wrapped as absence or homework entries, and the
 * selection is set to the first day from today onward. SelectedItems narrows the wrapped entries
 * to the selected date. Week view shows day groups built by TimetableGrouping. In comment mode, a
 * tapped entry opens a dialog; the entered text is saved through the API and restored to its
 * previous value if saving fails. While comment mode is on, a toast is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.Input;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.General;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;

namespace ELDANOR.App.Core.ViewModels.Timetable
{
	public class TimetableViewModel : BaseViewModel, ITimetableSelectViewModel
	{
		private readonly IAbsenceApi absenceApi;
		private readonly ITimetableApi timetableApi;

		public TimetableViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator, IAbsenceApi absenceApi, ITimetableApi timetableApi) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
		{
			this.absenceApi = absenceApi;
			this.timetableApi = timetableApi;

			// The predicate is true when the loaded data has no items, whether Items is null or
			// empty.
			Loader = new ViewModelLoader<TimetableData>(d => d.Items == null || !d.Items.Any());
		}

		public ViewModelLoader<TimetableData> Loader { get; }

		protected override bool ShowLoadingOnInit()
		{
			return false;
		}

		private TimetableGrouping[] groups;
		public TimetableGrouping[] Groups
		{
			get => groups;
			private set
			{
				if (Equals(groups, value))
				{
					return;
				}

				groups = value;
				OnPropertyChanged();
			}
		}

		private DateTime? selectedDate;
		public DateTime? SelectedDate
		{
			get => selectedDate;
			set
			{
				if (Equals(selectedDate, value))
				{
					return;
				}

				// A null value is stored as today's date. The equality check runs before that
				// replacement, so assigning null while today is selected still raises the change
				// notices.
				if (!value.HasValue)
				{
					value = DateTime.Today;
				}

				selectedDate = value;
				OnPropertyChanged(nameof(SelectedItems));
				OnPropertyChanged();
			}
		}

		public IBaseTimetable[] SelectedItems
		{
			get
			{
				if (!SelectedDate.HasValue)
				{
					return null;
				}
				var date = SelectedDate.Value;

				// Only calendar dates are compared. Selecting 3 March therefore returns every
				// entry starting at any time on 3 March.
				return TimetableItemsWrap.Where(w => w.StartTime.Date == date.Date).ToArray();
			}
		}

		private IBaseTimetable[] timetableItemsWrap = new IBaseTimetable[0];
		public IBaseTimetable[] TimetableItemsWrap
		{
			get => timetableItemsWrap;
			private set
			{
				if (Equals(timetableItemsWrap, value))
				{
					return;
				}

				timetableItemsWrap = value;
				OnPropertyChanged(nameof(SelectedItems));
				OnPropertyChanged();
			}
		}

		protected override async Task Init()
		{
			if (!ReadyToRunWebservice())
			{
				return;
			}

			await Loader.Load(GetData, SetData);
		}

		private async Task<TimetableData> GetData()
		{
			AbsenceSettings settings = null;

			// Absence settings are requested only with the Absence licence, and their presence
			// decides which wrapper SetData builds.
			if (AuthService.HasLicense(License.Absence))
			{
				settings = await absenceApi.GetAbsenceSettings(TextSource.Language.Name);
			}

			// A null timetable becomes an empty array, so Items is never null.
			var timetable = await timetableApi.GetTimetable(TextSource.Language.Name) ?? new TimetableItem[0];

			return new TimetableData
			{
				Items = timetable,
				Settings = settings
			};
		}

		private void SetData(TimetableData data)
		{
			// Resetting Groups here lets UpdateGroupings build groups from the new entries rather
			// than keep the old ones.
			Groups = null;

			if (data.Settings != null)
			{
				var absences = JsonHandler.ParseAbsenceTimetableWrap(data.Items, data.Settings, AuthService);
				TimetableItemsWrap = absences.ToArray();
			}
			else
			{
				var homework = JsonHandler.ParseHomeworkTimetableWrap(data.Items, AuthService);
				TimetableItemsWrap = homework.ToArray();
			}

			// The target is the first entry in list order that starts today or later, falling back
			// to the last entry. For example, with entries on 1 and 5 May and today being 3 May, 5
			// May is selected. With no entries, today is selected and there is nothing to scroll
			// to.
			var scrollToItem = TimetableItemsWrap.FirstOrDefault(w => w.StartTime.Date >= DateTime.Today) ?? TimetableItemsWrap.LastOrDefault();

			var scrollToDate = scrollToItem?.StartTime ?? DateTime.Today;
			SelectedDate = scrollToDate.Date;
			ScrollToItem = scrollToItem;

			UpdateGroupings();
		}

		private IBaseTimetable scrollToItem;
		public IBaseTimetable ScrollToItem
		{
			get => scrollToItem;
			private set
			{
				if (Equals(scrollToItem, value))
				{
					return;
				}

				scrollToItem = value;
				OnPropertyChanged();
			}
		}

		public async void ItemClick(ICommentsTimetable item)
		{
			if (AddCommentState)
			{
				var absItem = item.GetTimetableItem();

				// The dialog starts with the current comment. Comment mode ends after one dialog,
				// whether it was saved or cancelled, and a null result leaves the entry unchanged.
				var comment = await ShowInputDialog((TranslationString)"EnterTimetableComment", (TranslationString)"Edit", (TranslationString)"Save", (TranslationString)"Cancel", (TranslationString)"EnterTimetableComment", absItem.EldanorComment);
				AddCommentState = false;

				if (comment == null)
				{
					return;
				}

				var previousComment = absItem.EldanorComment;
				// The new text is set before the call so that CreateComment sends it. On any
				// exception the earlier text is put back and RefreshComments is skipped.
				absItem.EldanorComment = comment;

				try
				{
					await timetableApi.CreateComment(absItem);
				}
				catch (Exception)
				{
					absItem.EldanorComment = previousComment;
					return;
				}

				item.RefreshComments();
			}
		}

		#region Comment mode

		private bool addCommentState;
		/// <summary>
		/// Handle of the toast shown while comment mode is on.
		/// </summary>
		private IDisposable toast;
		public bool AddCommentState
		{
			get => addCommentState;
			set
			{
				if (addCommentState == value)
				{
					return;
				}

				addCommentState = value;

				OnAddCommentStateChanged();

				OnPropertyChanged();
			}
		}

		private void OnAddCommentStateChanged()
		{
			// Any earlier toast is disposed first, so at most one is held. Switching the mode on
			// shows a new toast for 3 seconds.
			if (toast != null)
			{
				toast.Dispose();
				toast = null;
			}

			if (!AddCommentState)
			{
				return;
			}

			toast = ShowToast((TranslationString)"AddCommentToastMessage", ToastLevel.Info, TimeSpan.FromSeconds(3));
		}

		#endregion

		#region Calendar view mode

		private CalendarViewMode calendarViewMode;

		public CalendarViewMode CalendarViewMode
		{
			get => calendarViewMode;
			set
			{
				if (calendarViewMode == value)
				{
					return;
				}

				calendarViewMode = value;

				OnPropertyChanged(nameof(ShowCalendarView));
				OnPropertyChanged(nameof(ShowDaysView));
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Month, Year and Day use the calendar view; only Week uses the days view.
		/// </summary>
		public bool ShowCalendarView
		{
			get
			{
				switch (CalendarViewMode)
				{
				case CalendarViewMode.Month:
				case CalendarViewMode.Year:
				case CalendarViewMode.Day:
					return true;
				default:
					return false;
				}
			}
		}

		public bool ShowDaysView => CalendarViewMode == CalendarViewMode.Week;

		/// <summary>
		/// Month goes to Week on Android and to Year elsewhere; Year and Day go to Week; Week goes
		/// to Month. Groups are then built if the new mode is Week.
		/// </summary>
		public void CycleCalendarViewMode()
		{
			switch (CalendarViewMode)
			{
			case CalendarViewMode.Month:
				if (DeviceInfo.DevicePlatform == Common.PhoneTypeClass.Android)
				{
					CalendarViewMode = CalendarViewMode.Week;
				}
				else
				{
				CalendarViewMode = CalendarViewMode.Year;
				}
				break;
			case CalendarViewMode.Year:
			case CalendarViewMode.Day:
				CalendarViewMode = CalendarViewMode.Week;
				break;
			case CalendarViewMode.Week:
				CalendarViewMode = CalendarViewMode.Month;
				break;
			};

			UpdateGroupings();
		}

		private void UpdateGroupings()
		{
			// Groups are built only in week view and only while none exist, so switching back and
			// forth reuses them until SetData resets them.
			if (CalendarViewMode == CalendarViewMode.Week)
			{
				if (Groups == null || !Groups.Any())
				{
					Groups = TimetableGrouping.GenerateItems(TimetableItemsWrap).ToArray();
				}
			}
		}

		#endregion

		/// <summary>
		/// Holds the result of GetData. Settings stays null without the Absence licence.
		/// </summary>
		public class TimetableData
		{
			public TimetableItem[] Items { get; set; }
			public AbsenceSettings Settings { get; set; }
		}
	}

	/// <summary>
	/// A list of entries that share one calendar date, with a full and a day-number header for that
	/// date. It is created only through GenerateItems.
	/// </summary>
	public class TimetableGrouping : List<IBaseTimetable>
	{
		private TimetableGrouping(DateTime date)
		{
			// The time part is dropped so that grouping compares whole days.
			Date = date.Date;
		}

		public string Header => DateTimeHelper.GetEldanorDateString(Date);
		public string ShortHeader => $"{Date.Day}";

		public DateTime Date { get; }

		public static IEnumerable<TimetableGrouping> GenerateItems(IEnumerable<IBaseTimetable> items)
		{
			// Entries are sorted by start time and split into runs with the same date. A group is
			// yielded when the next entry's date differs, and the last group after the loop. For
			// example, 1 May 09:00, 1 May 11:00 and 2 May 08:00 give groups of two and one. Empty
			// input yields nothing.
			var sorted = items.OrderBy(w => w.StartTime).ToArray();

			TimetableGrouping grouping = null;
			foreach (var item in sorted)
			{
				if (grouping != null)
				{
					if (grouping.Date != item.StartTime.Date)
					{
						yield return grouping;
						grouping = null;
					}
				}
				if (grouping == null)
				{
					grouping = new TimetableGrouping(item.StartTime.Date);
				}

				grouping.Add(item);
			}

			if (grouping != null)
			{
				yield return grouping;
			}
		}
	}
}
