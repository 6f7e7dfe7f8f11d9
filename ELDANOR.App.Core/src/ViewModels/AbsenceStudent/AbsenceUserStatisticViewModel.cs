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
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.Absence.Students;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.AbsenceStudent
{
    /// <summary>
    /// The student's own absence, shared by the MyAbsence tabs: the totals and pie chart, the
    /// registered absences, and the figures per course and per activity. One request feeds all
    /// four loaders, so each tab shows its own empty state.
    /// </summary>
    public class AbsenceUserStatisticViewModel : BaseViewModel
    {
        private readonly IAbsenceApi absenceApi;

        private AbsenceSettings absenceSettings;
        private AbsenceData absenceStatistic;
        private IAbsenceTimetable[] registeredAbsences;
        private StudentAbsencePrCourse[] courses;
        private StudentAbsencePrActivity[] activities;

        public AbsenceUserStatisticViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IAbsenceApi absenceApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.absenceApi = absenceApi;

            // The totals tab needs both the settings (labels, colours) and the totals.
            Loader = new ViewModelLoader<StatisticData>(d => d.Settings == null || d.Statistics?.StudentAbsence == null);
            RegisteredLoader = new ViewModelLoader<IAbsenceTimetable[]>();
            CoursesLoader = new ViewModelLoader<StudentAbsencePrCourse[]>();
            ActivitiesLoader = new ViewModelLoader<StudentAbsencePrActivity[]>();
        }

        public ViewModelLoader<StatisticData> Loader { get; }

        public ViewModelLoader<IAbsenceTimetable[]> RegisteredLoader { get; }

        public ViewModelLoader<StudentAbsencePrCourse[]> CoursesLoader { get; }

        public ViewModelLoader<StudentAbsencePrActivity[]> ActivitiesLoader { get; }

        protected override bool ShowLoadingOnInit() => false;

        public AbsenceSettings AbsenceSettings
        {
            get => absenceSettings;
            private set
            {
                if (!SetProperty(ref absenceSettings, value)) return;

                // The period texts and the chart colours come from the settings.
                OnPropertyChanged(nameof(OrderByPages));
                OnPropertyChanged(nameof(DaysBackText));
                OnPropertyChanged(nameof(DaysBackDate));
                OnPropertyChanged(nameof(PieChartDataPoints));
            }
        }

        /// <summary>
        /// The student's totals: minutes present, late and absent with and without leave.
        /// </summary>
        public AbsenceData AbsenceStatistic
        {
            get => absenceStatistic;
            private set
            {
                if (!SetProperty(ref absenceStatistic, value)) return;

                OnPropertyChanged(nameof(AbsencePercentage));
                OnPropertyChanged(nameof(PieChartDataPoints));
            }
        }

        public IAbsenceTimetable[] RegisteredAbsences
        {
            get => registeredAbsences;
            private set => SetProperty(ref registeredAbsences, value);
        }

        public StudentAbsencePrCourse[] Courses
        {
            get => courses;
            private set => SetProperty(ref courses, value);
        }

        public StudentAbsencePrActivity[] Activities
        {
            get => activities;
            private set => SetProperty(ref activities, value);
        }

        /// <summary>
        /// When the school lists the pages, the tabs follow that list; otherwise the ShowCourse
        /// and ShowActivity flags decide.
        /// </summary>
        public bool OrderByPages => AbsenceSettings?.Pages?.Any() == true;

        public string EmptyStateTextSource => Translate("AbsenceUserStatisticViewModelEmptyStateMessage");

        /// <summary>
        /// The name of the period the figures cover, for example "Last 30 Days".
        /// </summary>
        public string DaysBackText => AbsenceSettings?.ReportInterval?.Type.GetStringValue();

        /// <summary>
        /// The first and last day of the period, for example "21 Aug 2018 - 20 Sep 2018".
        /// </summary>
        public string DaysBackDate
        {
            get
            {
                var interval = AbsenceSettings?.ReportInterval;
                if (interval == null)
                    return null;

                return $"{interval.FromDate.GetEldanorShortDateString()} - {interval.ToDate.GetEldanorShortDateString()}";
            }
        }

        /// <summary>
        /// Late, legal and illegal absence together, as a share of all registered time.
        /// </summary>
        public string AbsencePercentage
        {
            get
            {
                var statistic = AbsenceStatistic;
                if (statistic == null)
                    return null;

                return FormatPercentage(statistic.Late + statistic.Legal + statistic.Illegal);
            }
        }

        /// <summary>
        /// One slice per status the legend shows, in the legend's order: present, late, legal,
        /// illegal.
        /// </summary>
        public PieChartDataPoint[] PieChartDataPoints
        {
            get
            {
                var settings = AbsenceSettings;
                var statistic = AbsenceStatistic;
                if (settings == null || statistic == null)
                    return null;

                var points = new List<PieChartDataPoint>
                {
                    new PieChartDataPoint(statistic.Present, Color.FromHex(settings.AbsenceColorPresent))
                };

                if (settings.AbsenceShowLate)
                    points.Add(new PieChartDataPoint(statistic.Late, Color.FromHex(settings.AbsenceColorLate)));

                if (settings.AbsenceShowLegal)
                    points.Add(new PieChartDataPoint(statistic.Legal, Color.FromHex(settings.AbsenceColorLegal)));

                if (settings.AbsenceShowIllegal)
                    points.Add(new PieChartDataPoint(statistic.Illegal, Color.FromHex(settings.AbsenceColorIllegal)));

                return points.ToArray();
            }
        }

        public string GetPresentPercentage() => FormatPercentage(AbsenceStatistic.Present);

        public string GetLatePercentage() => FormatPercentage(AbsenceStatistic.Late);

        public string GetLegalPercentage() => FormatPercentage(AbsenceStatistic.Legal);

        public string GetIllegalPercentage() => FormatPercentage(AbsenceStatistic.Illegal);

        /// <summary>
        /// The share of the four counts together, with two decimals and a decimal point: 180 of
        /// 2250 gives "8.00%". A zero total gives "0.00%".
        /// </summary>
        private string FormatPercentage(int value)
        {
            var statistic = AbsenceStatistic;
            float total = statistic.Present + statistic.Late + statistic.Legal + statistic.Illegal;
            var percentage = total > 0 ? value / total * 100 : 0f;

            return percentage.ToString("F2").Replace(",", ".") + "%";
        }

        protected override async Task Init()
        {
            if (!ReadyToRunWebservice())
                return;

            EldanorApp.LogAnalytic("MyAbsence viewed", new Dictionary<string, string>());

            // Started once and awaited by every loader, so a failure shows as the error of each
            // tab.
            var fetch = GetData();

            await Task.WhenAll(
                Loader.Load(() => fetch, SetData),
                RegisteredLoader.Load(async () => CreateRegisteredAbsences(await fetch), items => RegisteredAbsences = items),
                CoursesLoader.Load(async () => (await fetch).Statistics?.StudentAbsencePrCourse, items => Courses = items),
                ActivitiesLoader.Load(async () => (await fetch).Statistics?.StudentAbsencePrActivity, items => Activities = items));
        }

        /// <summary>
        /// Loads everything again, for instance after a reason has been saved.
        /// </summary>
        public Task ReInit() => Init();

        private async Task<StatisticData> GetData()
        {
            var language = TextSource.Language.Name;

            return new StatisticData
            {
                Settings = await absenceApi.GetAbsenceSettings(language),
                Statistics = await absenceApi.GetUserAbsence(language)
            };
        }

        private void SetData(StatisticData data)
        {
            AbsenceSettings = data.Settings;
            AbsenceStatistic = data.Statistics?.StudentAbsence;
        }

        /// <summary>
        /// Events of the same lesson, that is with the same start and end, become one row. The
        /// newest lesson comes first.
        /// </summary>
        private IAbsenceTimetable[] CreateRegisteredAbsences(StatisticData data)
        {
            var events = data.Statistics?.StudentRegisteredAbsence;
            if (events == null)
                return new IAbsenceTimetable[0];

            return events.GroupBy(e => new { e.StartTime, e.EndTime })
                         .OrderByDescending(g => g.Key.StartTime)
                         .Select(g => (IAbsenceTimetable)new AbsenceItemModel(g.ToArray(), data.Settings, AuthService))
                         .ToArray();
        }

        public class StatisticData
        {
            public AbsenceSettings Settings { get; set; }

            public AppStudentStatistics Statistics { get; set; }
        }
    }
}
