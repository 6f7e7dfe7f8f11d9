using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.Grades
{
    /// <summary>
    /// The student's grades, fetched once and grouped four ways for the four tabs: by day, by
    /// course, by term and by grade type.
    /// </summary>
    public class GradesViewModel : BaseViewModel
    {
        /// <summary>
        /// Used when the school names no columns, so a row still says what the grade is for.
        /// </summary>
        private static readonly string[] DefaultColumns =
        {
            nameof(GradeItem.CourseDescription),
            nameof(GradeItem.GradeTypeDescription)
        };

        private readonly IGradesApi gradesApi;

        private GradeSettings gradeSettings;
        private List<GradesDayWrapper> gradesDays;
        private List<GradesCourseWrapper> gradesCourses;
        private List<GradesTermWrapper> gradesTerms;
        private List<GradesTypeWrapper> gradesTypes;

        public GradesViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IGradesApi gradesApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.gradesApi = gradesApi;

            // No grades at all shows the empty state on every tab.
            Loader = new ViewModelLoader<GradesData>(d => d.Grades == null || !d.Grades.Any());
        }

        public ViewModelLoader<GradesData> Loader { get; }

        protected override bool ShowLoadingOnInit() => false;

        /// <summary>
        /// Its GradesViewType picks the tab the grades open on.
        /// </summary>
        public GradeSettings GradeSettings
        {
            get => gradeSettings;
            private set => SetProperty(ref gradeSettings, value);
        }

        public List<GradesDayWrapper> GradesDays
        {
            get => gradesDays;
            private set => SetProperty(ref gradesDays, value);
        }

        public List<GradesCourseWrapper> GradesCourses
        {
            get => gradesCourses;
            private set => SetProperty(ref gradesCourses, value);
        }

        public List<GradesTermWrapper> GradesTerms
        {
            get => gradesTerms;
            private set => SetProperty(ref gradesTerms, value);
        }

        public List<GradesTypeWrapper> GradesTypes
        {
            get => gradesTypes;
            private set => SetProperty(ref gradesTypes, value);
        }

        protected override async Task Init()
        {
            if (!ReadyToRunWebservice())
                return;

            EldanorApp.LogAnalytic("Grades viewed", new Dictionary<string, string>());

            await Loader.Load(GetData, SetData);
        }

        private async Task<GradesData> GetData()
        {
            return new GradesData
            {
                Settings = await gradesApi.GetGradesSettings(),
                Grades = await gradesApi.GetGrades()
            };
        }

        /// <summary>
        /// Settings are set first, so the tabbed page can pick its tab while the lists fill.
        /// </summary>
        private void SetData(GradesData data)
        {
            GradeSettings = data.Settings;

            var columns = data.Settings?.UseColumns?.Any() == true
                ? data.Settings.UseColumns.ToArray()
                : DefaultColumns;
            var grades = data.Grades ?? new GradeItem[0];

            GradesDays = GroupByDay(grades, columns);
            GradesCourses = GroupByCourse(grades, columns);
            GradesTerms = GroupByTerm(grades, data.Settings?.Terms, columns);
            GradesTypes = GroupByType(grades, columns);
        }

        /// <summary>
        /// Newest day first; within a day the grades are in course order.
        /// </summary>
        private static List<GradesDayWrapper> GroupByDay(GradeItem[] grades, string[] columns)
        {
            return grades.GroupBy(g => g.DueDate.Date)
                         .OrderByDescending(g => g.Key)
                         .Select(g => new GradesDayWrapper(
                             g.Key.GetEldanorDateString(),
                             g.OrderBy(CourseName).Select(i => new GradeWrapper(i, columns)).ToList()))
                         .ToList();
        }

        /// <summary>
        /// Courses in alphabetical order; within a course the newest grade comes first.
        /// </summary>
        private static List<GradesCourseWrapper> GroupByCourse(GradeItem[] grades, string[] columns)
        {
            return grades.GroupBy(CourseName)
                         .OrderBy(g => g.Key)
                         .Select(g => new GradesCourseWrapper(g.Key, NewestFirst(g, columns)))
                         .ToList();
        }

        /// <summary>
        /// Newest term first. A grade belongs to every term whose first and last day include its
        /// due date; terms without grades are left out, and so are grades outside every term.
        /// </summary>
        private static List<GradesTermWrapper> GroupByTerm(GradeItem[] grades, List<GradeItemTerm> terms, string[] columns)
        {
            if (terms == null)
                return new List<GradesTermWrapper>();

            return terms.OrderByDescending(t => t.TermStart)
                        .Select(t => new
                        {
                            Term = t,
                            Grades = grades.Where(g => g.DueDate.Date >= t.TermStart.Date && g.DueDate.Date <= t.TermEnd.Date)
                        })
                        .Where(t => t.Grades.Any())
                        .Select(t => new GradesTermWrapper(
                            $"{t.Term.TermStart.GetEldanorShortDateString()} - {t.Term.TermEnd.GetEldanorShortDateString()}",
                            NewestFirst(t.Grades, columns)))
                        .ToList();
        }

        /// <summary>
        /// Grade types in alphabetical order; within a type the newest grade comes first.
        /// </summary>
        private static List<GradesTypeWrapper> GroupByType(GradeItem[] grades, string[] columns)
        {
            return grades.GroupBy(g => string.IsNullOrEmpty(g.GradeTypeDescription) ? g.GradeType : g.GradeTypeDescription)
                         .OrderBy(g => g.Key)
                         .Select(g => new GradesTypeWrapper(g.Key, NewestFirst(g, columns)))
                         .ToList();
        }

        /// <summary>
        /// The description, or the short description or course number when it is missing.
        /// </summary>
        private static string CourseName(GradeItem grade)
        {
            if (!string.IsNullOrEmpty(grade.CourseDescription))
                return grade.CourseDescription;

            return string.IsNullOrEmpty(grade.CourseShortDescription) ? grade.Course : grade.CourseShortDescription;
        }

        private static List<GradeWrapper> NewestFirst(IEnumerable<GradeItem> grades, string[] columns)
        {
            return grades.OrderByDescending(g => g.DueDate).Select(g => new GradeWrapper(g, columns)).ToList();
        }

        public class GradesData
        {
            public GradeSettings Settings { get; set; }

            public GradeItem[] Grades { get; set; }
        }
    }
}
