/*
 * Shows one timetable entry together with its sibling entries. While focused, it re-reads that
 * entry from the schedule data manager whenever the collection changes. Focused attaches the
 * change handler and Unfocused detaches it. Refresh finds the matching entry and wraps it again in
 * the same kind of model, so the flags for homework creation, absence editing and absence display
 * follow the current data. LoadAbsenceSettings fetches settings in the current language.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.DataManagers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.Services.DataManagers;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;

namespace ELDANOR.App.Core.ViewModels.Timetable
{
	public class TimetableDetailsViewModel : BaseViewModel
	{
		private readonly IScheduleTimetableDataManager scheduleDataManager;
		private readonly IAbsenceApi absenceApi;

		public TimetableDetailsViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IScheduleTimetableDataManager scheduleDataManager, IEventAggregator eventAggregator, IAbsenceApi absenceApi) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
		{
			this.scheduleDataManager = scheduleDataManager;
			this.absenceApi = absenceApi;
		}

		/// <summary>
		/// Init has to run before Focused. Refresh returns at once while SelectedTimetable is null.
		/// </summary>
		public void Init(IGetTimetable item, IGetTimetable[] siblings)
		{
			Siblings = siblings;
			SelectedTimetable = item;
		}

		public override void Focused()
		{
			base.Focused();

			// Each Focused needs a matching Unfocused. Otherwise the same handler is attached more
			// than once and Refresh runs repeatedly per change.
			scheduleDataManager.CollectionChanged += RefreshCollection;

			Refresh();
		}

		public override void Unfocused()
		{
			base.Unfocused();

			scheduleDataManager.CollectionChanged -= RefreshCollection;
		}

		private async void RefreshCollection(object sender, CollectionChangedArgs<TimetableItem> e)
		{
			if (!IsFocused)
			{
				return;
			}

			// Changes from local data refresh straight away. Other changes run the same Refresh
			// through ShowLoadingFor.
			if (e.LocalData)
			{
				Refresh();
			}
			else
			{
				await ShowLoadingFor(() => Refresh());
			}
		}

		private void Refresh()
		{
			var current = SelectedTimetable;
			if (current == null)
			{
				return;
			}

			var currentItem = current.GetTimetableItem();

			// An entry matches only when both TimetableId and AdminServerId agree. If it is no
			// longer in the collection, the shown entry stays as it was.
			var timetable = scheduleDataManager.Collection.FirstOrDefault(t => t.TimetableId == currentItem.TimetableId && t.AdminServerId == currentItem.AdminServerId);
			if (timetable == null)
			{
				return;
			}

			// The new wrapper keeps the kind of the old one. An absence entry carries its
			// AbsenceSettings over, so absence flags still work after a refresh.
			if (SelectedTimetable is IAbsenceTimetable absenceTimetable)
			{
				SelectedTimetable = new AbsenceTimetableItemModel(timetable, absenceTimetable.AbsenceSettings, AuthService);
			}
			else
			{
				SelectedTimetable = new TimetableItemModel(timetable, AuthService);
			}
		}

		private IGetTimetable selectedTimetable;
		public IGetTimetable SelectedTimetable
		{
			get => selectedTimetable;
			set
			{
				if (Equals(selectedTimetable, value))
				{
					return;
				}

				selectedTimetable = value;
				// AllowAbsenceEdit and ShowAbsence both depend on the selected entry, so their
				// change notices are raised with it.
				OnPropertyChanged(nameof(AllowAbsenceEdit));
				OnPropertyChanged(nameof(ShowAbsence));

				OnPropertyChanged();
			}
		}

		public bool AllowHomeworkCreate => AuthService.IsEmployee && AuthService.HasLicense(License.TimeTableHomework);

		public bool AllowAbsenceEdit
		{
			get
			{
				// Only students may edit an absence, and only on absence entries whose
				// CanEditAbsence is true.
				if (!AuthService.IsStudent)
				{
					return false;
				}

				if (SelectedTimetable is IAbsenceTimetable absence)
				{
					return absence.CanEditAbsence;
				}

				return false;
			}
		}

		private IGetTimetable[] siblings;
		public IGetTimetable[] Siblings
		{
			get => siblings;
			private set
			{
				if (Equals(siblings, value))
				{
					return;
				}

				siblings = value;
				OnPropertyChanged();
			}
		}

		public bool ShowAbsence => SelectedTimetable is IAbsenceTimetable abs && abs.HasAbsenceReason;

		public async Task<AbsenceSettings> LoadAbsenceSettings()
		{
			// Returns null both when the service is not ready and after an API error, which is
			// passed to LoadFirstStage by its code.
			if (!ReadyToRunWebservice())
			{
				return null;
			}

			try
			{
				return await absenceApi.GetAbsenceSettings(TextSource.Language.Name);
			}
			catch (ELDANORException e)
			{
				LoadFirstStage(e.ExceptionCode);
				return null;
			}
		}
	}
}
