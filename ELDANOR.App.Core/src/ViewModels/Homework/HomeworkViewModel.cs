using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.DataManagers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.Homework
{
    /// <summary>
    /// Lists the lessons that have homework, oldest first, from the homework data manager, which
    /// the details page also reads.
    /// </summary>
    public class HomeworkViewModel : BaseViewModel
    {
        private readonly IHomeworkTimetableDataManager homeworkDataManager;
        private IHomeworkTimetable[] timetableItems = new IHomeworkTimetable[0];
        private int positionToScrollTo = -1;

        public HomeworkViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IHomeworkTimetableDataManager homeworkDataManager)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.homeworkDataManager = homeworkDataManager;
            Loader = new ViewModelLoader<TimetableItem[]>();
        }

        public ViewModelLoader<TimetableItem[]> Loader { get; }

        protected override bool ShowLoadingOnInit()
        {
            return false;
        }

        public IHomeworkTimetable[] TimetableItems
        {
            get => timetableItems;
            private set => SetProperty(ref timetableItems, value);
        }

        /// <summary>
        /// Index of the first lesson today or later, or of the last lesson when all are in the
        /// past; -1 while the list is empty.
        /// </summary>
        public int PositionToScrollTo
        {
            get => positionToScrollTo;
            private set
            {
                if (positionToScrollTo == value)
                {
                    return;
                }

                positionToScrollTo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only employees with the homework licence may add homework.
        /// </summary>
        public bool CanCreateHomework => AuthService.IsEmployee && AuthService.HasLicense(License.TimeTableHomework);

        protected override async Task Init()
        {
            if (!ReadyToRunWebservice())
            {
                return;
            }

            await Loader.Load(GetItems, SetItems);
        }

        /// <summary>
        /// Fetching through the data manager also refreshes the collection the details page
        /// follows.
        /// </summary>
        private async Task<TimetableItem[]> GetItems()
        {
            await homeworkDataManager.FetchData();

            return homeworkDataManager.Collection;
        }

        private void SetItems(TimetableItem[] items)
        {
            var homework = JsonHandler.ParseHomeworkTimetableWrap(items, AuthService)
                .OrderBy(h => h.StartTime)
                .ToArray();

            TimetableItems = homework;

            var index = Array.FindIndex(homework, h => h.StartTime.Date >= Time.Now.Date);
            PositionToScrollTo = index >= 0 ? index : homework.Length - 1;
        }
    }
}
