/*
 * Loads the school information screen. Init fetches the data once and fills the history view
 * model. It then fills the department and education lists inside ShowLoadingFor and calls
 * LoadFinalStage. A fetch error ends in LoadFirstStage with its code.
 */
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.SchoolInformation;

namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
	public class SchoolInfoViewModel : BaseViewModel
	{
		private readonly IResolver resolver;
		private readonly ISchoolInformationApi schoolInformationApi;
		private SchoolInformation schoolInfoItem;
		private HistoryViewModel history;

		/// <summary>
		/// Each cell list rebuilds its tree whenever its UnderlyingCollection changes.
		/// </summary>
		public SchoolInfoCellsViewModel<EducationViewModel> Educations { get; } = new SchoolInfoCellsViewModel<EducationViewModel>();
		public SchoolInfoCellsViewModel<DepartmentViewModel> Departments { get; } = new SchoolInfoCellsViewModel<DepartmentViewModel>();

		public SchoolInfoViewModel(IResolver resolver, IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator, ISchoolInformationApi schoolInformationApi) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
		{
			this.resolver = resolver;
			this.schoolInformationApi = schoolInformationApi;

			// HasDepartments and HasEducations read the visible rows, so each change to those rows
			// re-raises them.
			Departments.CollectionChanged += (s, e) => OnPropertyChanged(nameof(HasDepartments));
			Educations.CollectionChanged += (s, e) => OnPropertyChanged(nameof(HasEducations));
		}

		public SchoolInformation SchoolInfoItem
		{
			get => schoolInfoItem;
			private set
			{
				if (Equals(schoolInfoItem, value)) return;

				schoolInfoItem = value;
				OnPropertyChanged(nameof(HasEducations));
				OnPropertyChanged(nameof(HasDepartments));
				OnPropertyChanged();
			}
		}

		public HistoryViewModel History
		{
			get => history;
			private set
			{
				if (Equals(history, value)) return;

				history = value;
				OnPropertyChanged();
			}
		}

		public bool HasEducations => Educations.Any();
		public bool HasDepartments => Departments.Any();

		public string EmptyEducationsTextSource => Translate("EmptyEducations");
		public string EmptyDepartmentsTextSource => Translate("EmptyDepartments");

		protected override async Task Init()
		{
			if (!ReadyToRunWebservice())
				return;

			SchoolInformation data;
			try
			{
				data = await schoolInformationApi.GetSchoolInformation();
			}
			catch (ELDANORException ex)
			{
				// The exception code goes to LoadFirstStage and nothing else is set.
				LoadFirstStage(ex.ExceptionCode);
				return;
			}

			await ShowLoadingFor(() =>
			{
				SchoolInfoItem = data;

				var historyVm = resolver.Get<HistoryViewModel>();
				// A fresh HistoryViewModel comes from the resolver on every load and is
				// initialised before it is published.
				historyVm.Init(SchoolInfoItem.History);
				History = historyVm;

				// Clearing first replaces the previous load's items, so a repeated Init does not
				// add duplicates.
				if (Departments.UnderlyingCollection.Any())
					Departments.UnderlyingCollection.Clear();

				// A null Departments list becomes an empty array, so the cell list is rebuilt
				// empty.
				Departments.UnderlyingCollection.AddRange(SchoolInfoItem.Departments?.Select(DepartmentViewModel) ?? new DepartmentViewModel[0]);

				if (Educations.UnderlyingCollection.Any())
					Educations.UnderlyingCollection.Clear();

				Educations.UnderlyingCollection.AddRange(SchoolInfoItem.Educations?.Select(EducationViewModel) ?? new EducationViewModel[0]);
			});

			LoadFinalStage();
		}

		/// <summary>
		/// Used as the Select projection: each item gets its own resolved view model, initialised
		/// with that item.
		/// </summary>
		public EducationViewModel EducationViewModel(EducationItem item)
		{
			var vm = resolver.Get<EducationViewModel>();
			vm.Init(item);
			return vm;
		}

		public DepartmentViewModel DepartmentViewModel(DepartmentItem item)
		{
			var vm = resolver.Get<DepartmentViewModel>();
			vm.Init(item);
			return vm;
		}
	}
}
