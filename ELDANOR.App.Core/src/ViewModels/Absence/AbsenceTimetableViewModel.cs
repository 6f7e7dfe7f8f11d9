/*
 * Loads absence settings and the user's lessons, lets the user pick a date and a lesson, fetches
 * that lesson's participants, and sends status, lateness and note changes back through the absence
 * API. Init runs the loader with GetItems and then SetItems. SetItems stores the settings, builds
 * AbsenceTimetables and picks SelectedDate, which filters AbsenceSelectedItems. Edits change the
 * row first and then go through UpdateAbsence, and the old value is put back if the update fails.
 * Several methods dereference AbsenceSettings with `!`, so they assume SetItems has already run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.Resources.Image;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.General;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using Xamarin.Forms;
using Jeffijoe.MessageFormat;
using ELDANOR.App.Core.Helpers;
using ELDANOR.Data.Models.Absence;

namespace ELDANOR.App.Core.ViewModels.Absence
{
	public class AbsenceTimetableViewModel : BaseViewModel, ITimetableSelectViewModel, INotifyPropertyChanged
	{
		private readonly IAbsenceApi absenceApi;
		public ObservableRangeCollection<AbsenceRegistrationWrap> AbsenceParticipant { get; } = new ObservableRangeCollection<AbsenceRegistrationWrap>();

		public AbsenceTimetableViewModel(
			IDeviceInfoService deviceInfo,
			IDialogManager dialogs,
			IFileManager fileManager,
			IAuthService authService,
			IEventAggregator eventAggregator,
			IAbsenceApi absenceApi

		)
			: base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
		{
			this.absenceApi = absenceApi;
			// HasAbsenceParticipants is computed rather than stored, so every add, remove or clear
			// raises its change notification to keep bindings current.
			AbsenceParticipant.CollectionChanged += (s, e) => OnPropertyChanged(nameof(HasAbsenceParticipants));

			#region Loader
			// The predicate is true when settings or items are missing or the item array is empty.
			this.Loader = new ViewModelLoader<AbsenceTimetableData>(
				(d) => d.Settings == null || d.Items == null || !d.Items.Any()
			);
			#endregion Loader
		}

		#region Loader
		public ViewModelLoader<AbsenceTimetableData> Loader { get; }
		protected override bool ShowLoadingOnInit() => false;
		#endregion Loader

		#region Groups
		private AbsenceSettings? absenceSettings;
		public AbsenceSettings? AbsenceSettings
		{
			get => absenceSettings;
			set
			{
				// The legend and colour properties are all computed from the settings, so each one
				// is re-notified when they change.
				if (Equals(absenceSettings, value)) return;
				absenceSettings = value;
				OnPropertyChanged(nameof(LegendStatusText));
				OnPropertyChanged(nameof(LegendStatusColor));
				OnPropertyChanged(nameof(PresentColor));
				OnPropertyChanged(nameof(LateColor));
				OnPropertyChanged(nameof(LegalColor));
				OnPropertyChanged(nameof(IllegalColor));
				OnPropertyChanged();
			}
		}
		#endregion Groups

		protected override async Task Init()
		{
			// When the web service isn't ready, nothing is logged or loaded.
			if (!ReadyToRunWebservice()) return;
			EldanorApp.LogAnalytic("AbsenceTimetable viewed", new Dictionary<string, string> { });
			await this.Loader.Load(
				GetItems,
				SetItems
			);
		}

		/// <summary>
		/// Settings are requested first, and an error there propagates to the loader. For the
		/// lessons, a null response or a NoTimetable error both become an empty array, which the
		/// loader predicate then reports as empty.
		/// </summary>
		private async Task<AbsenceTimetableData> GetItems()
		{
			AbsenceSettings settings = await absenceApi.GetAbsenceSettings(TextSource.Language.Name);
			TimetableItem[] items;
			try
			{
				items = await absenceApi.GetAbsenceTimetable(TextSource.Language.Name) ?? new TimetableItem[0];
			}
			catch (ELDANORException ex) when (ex.ExceptionCode == ELDANORExceptionCode.NoTimetable)
			{
				items = new TimetableItem[0];
			}
			return new AbsenceTimetableData
			{
				Settings = settings,
				Items = items
			};
		}

		private void SetItems(AbsenceTimetableData data)
		{
			this.AbsenceSettings = data.Settings;
			List<IAbsenceTimetable> items = JsonHandler.ParseAbsenceTimetableWrap(data.Items, data.Settings, AuthService);
			AbsenceTimetables = items.ToArray();
			// Takes the first lesson, in array order, dated today or later. For lessons on Mon,
			// Wed and Fri with today being Thursday, that is Friday if the array is in date order.
			// If none qualify, the last lesson's date is used, and with no lessons at all, today.
			IAbsenceTimetable selected = AbsenceTimetables.FirstOrDefault(w => w.StartTime.Date >= Time.Now.Date);
			DateTime firstDate = selected?.StartTime ?? AbsenceTimetables.LastOrDefault()?.StartTime ?? Time.Now.Date;
			// Assigning SelectedDate re-notifies AbsenceSelectedItems and SelectedItems, so the
			// day's lesson list updates.
			this.SelectedDate = firstDate.Date;
		}

		/// <summary>
		/// Does nothing without a selected lesson. Otherwise it empties the participant list before
		/// the request, so rows from the previous lesson never stay visible.
		/// </summary>
		public async Task FetchAbsenceForTimetable()
		{
			IFullTimetable? wrapper = SelectedTimetableWrapper;
			if (wrapper == null) return;
			if (AbsenceParticipant.Any())
				AbsenceParticipant.Clear();

			await TaskHelper.LongRunLoading(new Func<Task>(async () =>
			{
				TimetableItem item = wrapper.GetTimetableItem();
				AbsenceItem[] models = new AbsenceItem[0];
				try
				{
					models = await absenceApi.GetAbsenceUsersForTimetableId(item.TimetableId, item.AdminServerId.ToString());
				}
				catch (ELDANORException ex)
				{
					// LoadFirstStage decides whether to go on. If it does, the lesson is shown
					// with an empty participant list.
					if (!LoadFirstStage(ex.ExceptionCode))
						return;
				}
				// Each newly fetched lesson starts with the legend unlocked and no legend status,
				// so taps cycle normally until the user picks a legend entry.
				LegendLock = false;
				LegendStatus = -1;

				// One default image instance is passed to every row.
				ImageSource image = ImageHelper.LoadDefaultImage(DeviceInfo);
				try
				{
					// Any failure while building the rows shows the profile-picture toast and adds
					// none of them.
					List<AbsenceRegistrationWrap> parts = models.Select(
						(i) => new AbsenceRegistrationWrap(i, this.AbsenceSettings!, this, image)
					).ToList();

					AbsenceParticipant.AddRange(parts, NotifyCollectionChangedAction.Add);
				}
				catch (Exception)
				{
					ShowToast(ELDANORExceptionCode.FailedToLoadProfilePicture);
				}
			})(), this);
		}

		/// <summary>
		/// Advances the row to the next status, sends it, and restores the old status if
		/// UpdateAbsence reports failure.
		/// </summary>
		public async Task CycleStatus(AbsenceRegistrationWrap wrapper)
		{
			if (!ReadyToRunWebservice() || SelectedTimetableWrapper == null)
			{
				LoadFinalStage();
				return;
			}
			int oldStatus = wrapper.Status;

			int newStatus = GetNextAbsenceStatus(wrapper.Status);

			// When moving to late (1) with no lateness yet, or with the item's lateness at "0",
			// the default minutes from the settings are filled in so the late registration carries
			// a value.
			if (newStatus == 1)
			{
				var settings = this.AbsenceSettings;
				if (settings != null)
				{
					if(StringHelper.IsNullOrEmpty(wrapper.TooLate) || wrapper.AbsenceItem?.TooLate == "0")
					{
						wrapper.TooLate = settings.TooLate.ToString();
					}
				}
			}

			wrapper.Status = newStatus;

			bool success = await UpdateAbsence(wrapper);

			if (!success)
			{
				wrapper.Status = oldStatus;
			}
			EldanorApp.LogAnalytic("AbsenceTimetable UpdateAbsence", new Dictionary<string, string> { { "Changed successfully", success.ToString() } });
		}

		public async Task UpdateTooLate(AbsenceRegistrationWrap wrapper)
		{
			if (!ReadyToRunWebservice() || SelectedTimetableWrapper == null)
			{
				LoadFinalStage();
				return;
			}
			IFullTimetable timetable = this.SelectedTimetableWrapper;
			// The lesson length caps the picker, so a lesson from 08:00 to 08:45 offers 0 to 45
			// minutes.
			int lessonMinutes = (int)(timetable.EndTime - timetable.StartTime).TotalMinutes;
			int? result = await Dialog.ShowTimeDialog(
				Translate("ChooseTooLate"),
				Translate("Cancel"),
				0,
				lessonMinutes
			);
			// A null result means the dialog was cancelled, and nothing is changed.
			if (result == null) return;
			string oldTooLate = wrapper.TooLate;
			wrapper.TooLate = result.ToString();
			bool success = await UpdateAbsence(wrapper);
			if (!success)
			{
				wrapper.TooLate = oldTooLate;
			}
			EldanorApp.LogAnalytic("AbsenceTimetable UpdateAbsence", new Dictionary<string, string> { { "Changed successfully", success.ToString() } });
		}

		/// <summary>
		/// Sends all given rows as registrations in one block for the selected lesson. It returns
		/// false when the lesson is too far in the past or when LoadFirstStage rejects the error
		/// code, and true otherwise.
		/// </summary>
		private async Task<bool> UpdateAbsence(params AbsenceRegistrationWrap[] wrappers)
		{
			TimetableItem item = this.SelectedTimetableWrapper.GetTimetableItem();
			int daysBack = this.AbsenceSettings!.DaysBack;
			// With DaysBack 7 on the 10th, the cutoff is the 3rd: a lesson on the 2nd is refused
			// with the dialog, and one on the 3rd is allowed.
			if (item.TimeTableRealStartDateTime.Date < DateTime.Today.AddDays(-daysBack))
			{
				string errorText = TextSource.GetText("AbsenceRegistrationCannotRegisterIntoPast");
				errorText = Jeffijoe.MessageFormat.MessageFormatter.Format(errorText, new { DaysBack = daysBack });
				await ShowDialogBox(
					new TranslationString(errorText, true),
					"Info",
					"Back",
					null
				);
				return false;
			}

			// Rows stay disabled while the request runs, so the user can't start a second change
			// on them. They are re-enabled on every path after the request.
			foreach (AbsenceRegistrationWrap toChangeWrap in wrappers)
				toChangeWrap.Enabled = false;
			TimetableBlock block = new TimetableBlock
			{
				TimeTableID = item.TimetableId,
				AdminServerID = item.AdminServerId,
				TimeTableBlockDate = $"{item.TimeTableRealStartDateTime:yyyy-MM-dd}",
				UserName = AuthService.Username,
				WhenSet = $"{Time.Now:yyyy-MM-dd}",
				AbsenceRegistrations = wrappers.Select<AbsenceRegistrationWrap, AbsenceRegistration>(w => w.AbsenceItem).ToList()
			};
			try
			{
				await TaskHelper.LongRunLoading(absenceApi.UpdateUsersAbsence(new[] { block }), this);
			}
			catch (ELDANORException ex)
			{
				// If LoadFirstStage accepts the error code, execution falls through and the update
				// counts as a success.
				if (!LoadFirstStage(ex.ExceptionCode))
				{
					foreach (AbsenceRegistrationWrap toChangeWrap in wrappers)
						toChangeWrap.Enabled = true;
					return false;
				}
			}
			foreach (AbsenceRegistrationWrap toChangeWrap in wrappers)
				toChangeWrap.Enabled = true;

			// Any change to a verified lesson clears its verified flag, which makes the verify
			// button visible again.
			if (this.SelectedTimetableWrapper.Verified)
			{
				this.SelectedTimetableWrapper.Verified = false;
				OnPropertyChanged(nameof(ShowVerifyButton));
			}
			return true;
		}

		/// <summary>
		/// While the legend is locked, the locked legend status is returned as is. Otherwise the
		/// cycle is 0 to 1 to 2 to 3 and back to 0, with -1 treated like 0, skipping each status
		/// whose show flag is off. With late hidden and legal shown, 0 gives 2. With all three
		/// hidden, 0 gives 0, and 3 always gives 0. Values outside -1 to 3 come back unchanged.
		/// </summary>
		public int GetNextAbsenceStatus(int status)
		{
			if (LegendLock)
			{
				return LegendStatus;
			}

			if (status == -1 || status == 0)
			{
				status = 1;
				if (this.AbsenceSettings!.AbsenceShowLate)
					return status;
			}
			if (status == 1)
			{
				status = 2;
				if (this.AbsenceSettings!.AbsenceShowLegal)
					return status;
			}
			if (status == 2)
			{
				status = 3;
				if (this.AbsenceSettings!.AbsenceShowIllegal)
					return status;
			}
			if (status == 3)
			{
				status = 0;
			}

			return status;
		}

		/// <summary>
		/// The input dialog ends note mode whether or not a note was entered, and that also
		/// disposes the tip toast.
		/// </summary>
		public async Task AddNote(AbsenceRegistrationWrap item)
		{
			TranslationString message = new TranslationString(string.Format(Translate("AddNoteMessage"), item.FullName), true);
			var result = await ShowInputDialog(
					message,
					"AddNote",
					"Add",
					"Cancel",
					"HintNote",
					string.Empty
				);
			AddNoteState = false;
			if (result == null)
				return;
			TimetableItem lesson = this.SelectedTimetableWrapper.GetTimetableItem();
			// The note is sent with the participant's SLI_ID and a copy of the lesson that holds
			// only its id, server id and real start time.
			var command = new CreateNoteCommand
			{
				SliId = item.AbsenceItem.SLI_ID,
				Note = new AbsenceNote
				{
					NoteMessage = result,
					NoteCreateTime = DateTime.Now.ToString("s"),
					NoteDate = DateTime.Now.ToString("s")
				},
				TimetableItems = new List<TimetableItem>
				{
					new TimetableItem
					{
						TimetableId = lesson.TimetableId,
						AdminServerId = lesson.AdminServerId,
						TimeTableRealStartDateTime = lesson.TimeTableRealStartDateTime
					}
				}
			};
			try
			{
				await absenceApi.CreateNote(command);
			}
			catch (ELDANORException ex)
			{
				EldanorApp.LogAnalytic("AbsenceTimetable AddNote", new Dictionary<string, string> { { "Failed", ex.ExceptionCode.ToString() } });
				ShowToast(new TranslationString(ex.Message, true), ToastLevel.Warning, TimeSpan.FromSeconds(5));
				return;
			}
			// After a successful save, the note is added to the row with the same SLI_ID in the
			// current participant list.
			this.AbsenceParticipant.First((x) => x.AbsenceItem.SLI_ID == item.AbsenceItem.SLI_ID).AddNote(result);
		}

		#region ITimetableSelectViewModel

		#region Selected
		private DateTime? selectedDate;
		public DateTime? SelectedDate
		{
			get => selectedDate;
			set
			{
				// The equality check runs before null is replaced. So assigning null to an
				// existing date moves it to today, while assigning null when no date is set
				// changes nothing.
				if (Equals(selectedDate, value)) return;
				if (!value.HasValue)
				{
					value = DateTime.Today;
				}
				selectedDate = value;
				OnPropertyChanged(nameof(AbsenceSelectedItems));
				OnPropertyChanged(nameof(SelectedItems));
				OnPropertyChanged(nameof(SelectedDate));
			}
		}
		#endregion Selected

		/// <summary>
		/// Both interface properties forward to the absence-specific arrays, so their notifications
		/// are raised from those setters.
		/// </summary>
		public IBaseTimetable[]? SelectedItems => AbsenceSelectedItems;

		public IBaseTimetable[]? TimetableItemsWrap => AbsenceTimetables;

		#region Items

		private IAbsenceTimetable[] _absenceTimetables = new IAbsenceTimetable[0];
		public IAbsenceTimetable[]? AbsenceTimetables
		{
			get => _absenceTimetables;
			private set
			{
				if (Equals(_absenceTimetables, value)) return;
				_absenceTimetables = value;
				OnPropertyChanged(nameof(TimetableItemsWrap));
				OnPropertyChanged(nameof(AbsenceSelectedItems));
				OnPropertyChanged(nameof(SelectedItems));
				OnPropertyChanged(nameof(AbsenceTimetables));
			}
		}

		/// <summary>
		/// Gives the lessons whose start date equals SelectedDate, or null while no date is
		/// selected.
		/// </summary>
		public IAbsenceTimetable[]? AbsenceSelectedItems
		{
			get
			{
				var date = SelectedDate;
				if (date == null)
					return null;
				return AbsenceTimetables.Where(w => w.StartTime.Date == date.Value.Date).ToArray();
			}
		}
		#endregion Items

		#region SelectedTimetableWrapper

		private IFullTimetable timetableWrapper;

		/// <summary>
		/// Changing the lesson re-notifies verify and note visibility, since both depend on it.
		/// </summary>
		public IFullTimetable? SelectedTimetableWrapper
		{
			get => timetableWrapper;
			set
			{
				if (Equals(timetableWrapper, value)) return;
				timetableWrapper = value;
				OnPropertyChanged(nameof(ShowVerifyButton));
				OnPropertyChanged(nameof(ShowCreateNote));
				OnPropertyChanged();
			}
		}
		#endregion SelectedTimetableWrapper

		#region UI Items

		public bool HasAbsenceParticipants => AbsenceParticipant.Any();

		private bool legendLock;
		public bool LegendLock
		{
			get => legendLock;
			set
			{
				if (legendLock == value) return;
				legendLock = value;
				OnPropertyChanged(nameof(LegendStatusText));
				OnPropertyChanged(nameof(LegendStatusColor));
				OnPropertyChanged();
			}
		}
		private int legendStatus;
		public int LegendStatus
		{
			get => legendStatus;
			set
			{
				if (legendStatus == value) return;
				legendStatus = value;
				OnPropertyChanged(nameof(LegendStatusText));
				OnPropertyChanged(nameof(LegendStatusColor));
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Shows "N/A" without settings. While the legend is unlocked, or the status isn't 0 to 3,
		/// it shows the cycle hint; otherwise it shows the configured label for the locked status.
		/// </summary>
		public string LegendStatusText
		{
			get
			{
				AbsenceSettings? settings = AbsenceSettings;
				if (settings == null) return "N/A";
				if (!LegendLock)
					return Translate("AbsenceTimetableCycleThroughOptions");
				switch (LegendStatus)
				{
					case 0: return settings.PresentLabel;

					case 1: return settings.LateLabel;

					case 2: return settings.LegalLabel;

					case 3: return settings.IllegalLabel;
					default:
						return Translate("AbsenceTimetableCycleThroughOptions");
				}
			}
		}

		/// <summary>
		/// Transparent unless settings exist and the legend is locked on a status from 0 to 3, in
		/// which case the configured hex colour is parsed.
		/// </summary>
		public Color LegendStatusColor
		{
			get
			{
				AbsenceSettings? settings = AbsenceSettings;
				if (settings != null && LegendLock)
				{
					switch (LegendStatus)
					{
						case 0:
							return Color.FromHex(settings.AbsenceColorPresent);
						case 1:
							return Color.FromHex(settings.AbsenceColorLate);
						case 2:
							return Color.FromHex(settings.AbsenceColorLegal);
						case 3:
							return Color.FromHex(settings.AbsenceColorIllegal);
					}
				}
				return Color.Transparent;
			}
		}

		public Color PresentColor
		{
			get
			{
				// Without settings, each status colour falls back to Color.Default.
				if (AbsenceSettings == null) return Color.Default;
				return Color.FromHex(AbsenceSettings.AbsenceColorPresent);
			}
		}
		public Color LateColor
		{
			get
			{
				if (AbsenceSettings == null) return Color.Default;
				return Color.FromHex(AbsenceSettings.AbsenceColorLate);
			}
		}
		public Color LegalColor
		{
			get
			{
				if (AbsenceSettings == null) return Color.Default;
				return Color.FromHex(AbsenceSettings.AbsenceColorLegal);
			}
		}
		public Color IllegalColor
		{
			get
			{
				if (AbsenceSettings == null) return Color.Default;
				return Color.FromHex(AbsenceSettings.AbsenceColorIllegal);
			}
		}

		/// <summary>
		/// True only when a lesson is selected and not yet verified. With no lesson, the comparison
		/// with null gives false.
		/// </summary>
		public bool ShowVerifyButton => SelectedTimetableWrapper?.Verified == false;

		/// <summary>
		/// Holds the tip toast shown when note mode starts, so it can be closed when note mode
		/// ends.
		/// </summary>
		private IDisposable tipDialog;
		private bool addNoteState;
		public bool AddNoteState
		{
			get => addNoteState;
			set
			{
				if (addNoteState == value) return;
				addNoteState = value;
				OnAddNoteStateChanged();
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Turning note mode on shows the tip for five seconds. Turning it off disposes any open
		/// tip and drops the handle.
		/// </summary>
		private void OnAddNoteStateChanged()
		{
			if (AddNoteState)
			{
				tipDialog = ShowToast("AddNoteTapPersonTip", ToastLevel.Info, TimeSpan.FromSeconds(5));
				return;
			}
			tipDialog?.Dispose();
			tipDialog = null;
		}

		public bool ShowCreateNote => SelectedTimetableWrapper != null;
		#endregion UI Items

		/// <summary>
		/// The lesson is marked verified before the call and unmarked if the API throws. On
		/// success, clearing the selection hides both the verify and the note controls.
		/// </summary>
		public async Task<bool> VerifyTimetable()
		{
			if (!ReadyToRunWebservice()) return false;
			if (SelectedTimetableWrapper == null) return false;
			SelectedTimetableWrapper.Verified = true;
			try
			{
				await absenceApi.SetVerified(SelectedTimetableWrapper.GetTimetableItem());
			}
			catch (ELDANORException ex)
			{
				LoadFirstStage(ex.ExceptionCode);
				SelectedTimetableWrapper.Verified = false;
				return false;
			}
			LoadFinalStage();
			LoadFirstStage(ELDANORExceptionCode.Success);
			ShowToast("ApproveSucces", ToastLevel.Success);
			SelectedTimetableWrapper = null;
			return true;
		}

		/// <summary>
		/// Verification runs only if the user confirms the dialog.
		/// </summary>
		public async Task PromptVerify()
		{
			bool result = await ShowDialogBox(
				"AbsenceVerifyBeforeLeaving",
				"Confirm",
				"YesVerify",
				"No"
			);
			if (!result) return;
			await VerifyTimetable();
		}

		public async Task ApplyStatusToAll(AbsenceStatusEnum status)
		{
			// The snapshot keeps participants and oldStatuses index-aligned, even if the
			// collection changes while the update is awaited.
			AbsenceRegistrationWrap[] participants = AbsenceParticipant.ToArray();
			int[] oldStatuses = participants.Select(p => p.Status).ToArray();
			foreach (var user in participants)
			{
				user.Status = (int)status;
			}
			bool success = await this.ShowLoadingFor<bool>(
				() => UpdateAbsence(participants),
				300);

			// Local statuses are set before the update is sent. On failure the rows get their
			// previous values back.
			if (!success)
			{
				for (int i = 0; i < participants.Length; i++)
				{
					participants[i].Status = oldStatuses[i];
				}
			}
			EldanorApp.LogAnalytic("AbsenceTimetable Apply Status to all", new Dictionary<string, string>
			{
				{ "Changed successfully", success.ToString() },
				{ "Count", $"{AbsenceParticipant.Count} registered" }
			});
		}

		/// <summary>
		/// An empty list counts as all the same. Otherwise each status is compared with the first
		/// row's.
		/// </summary>
		public bool AllHasSameStatus()
		{
			if (!AbsenceParticipant.Any())
			{
				return true;
			}

			int firstStatus = AbsenceParticipant.First().Status;
			return AbsenceParticipant.All(w => w.Status == firstStatus);
		}
		#endregion ITimetableSelectViewModel

		#region
		/// <summary>
		/// Carries the result of GetItems to SetItems through the loader.
		/// </summary>
		public class AbsenceTimetableData
		{
			public AbsenceSettings Settings { get; set; }

			public TimetableItem[] Items { get; set; }
		}
		#endregion
	}
}
