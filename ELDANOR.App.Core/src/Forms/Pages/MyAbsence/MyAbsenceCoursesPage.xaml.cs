/*
 * Rebuilds a stack of absence rows from the bound view model's Courses each time the page appears
 * or gets a parent, and again whenever Courses changes. One subscription is kept in a field,
 * disposed before it is replaced and when the page disappears.
 */
using System;
using System.Linq;

using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.AbsenceStudent;

using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.MyAbsence
{
    public partial class MyAbsenceCoursesPage : ContentPage
    {
        /// <summary>
        /// Disposing this before each resubscribe keeps a single active Courses listener.
        /// </summary>
        private IDisposable listenCourses;

        public MyAbsenceCoursesPage()
        {
            InitializeComponent();
        }

        public AbsenceUserStatisticViewModel ViewModel
        {
            get { return BindingContext as AbsenceUserStatisticViewModel; }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            CoursesChanged();

            listenCourses?.Dispose();
            listenCourses = MvvmHelper.Listen(ViewModel, nameof(ViewModel.Courses), CoursesChanged);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            listenCourses?.Dispose();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            CoursesChanged();

            listenCourses?.Dispose();
            listenCourses = MvvmHelper.Listen(ViewModel, nameof(ViewModel.Courses), CoursesChanged);
        }

        private void CoursesChanged()
        {
            // Clearing first stops repeated calls from duplicating rows; the DaysBackDate cell
            // stays first even when there are no courses.
            StackCells.Children.Clear();

            MyAbsenceTextDetailCell cellDate = new MyAbsenceTextDetailCell();

            cellDate.SetBinding(MyAbsenceTextDetailCell.TitleProperty, "DaysBackDate");

            StackCells.Children.Add(cellDate);

            if (ViewModel.Courses == null || !ViewModel.Courses.Any())
                return;

            foreach (var course in ViewModel.Courses)
            {
                // Absence share is (late + illegal + legal) / all four counts; e.g. present 8,
                // legal 1, late 0, illegal 1 gives 2/10*100 = "20.00%", and a zero total shows
                // "0.00%".
                float allDays = course.present + course.legal + course.late + course.illegal;

                string name = course.courseDescription;

                // The name falls back from description to level to course.
                if (StringHelper.IsNullOrEmpty(name))
                    name = course.courseLevel;

                if (StringHelper.IsNullOrEmpty(name))
                    name = course.course;

                StackCells.Children.Add(new MyAbsenceTextDetailCell
                {
                    Title = name,
                    Detail = (allDays == 0 ? 0f : ((course.late + course.illegal + course.legal) / allDays) * 100).ToString("F2").Replace(",", ".") + "%",
                });
            }
        }
    }
}
