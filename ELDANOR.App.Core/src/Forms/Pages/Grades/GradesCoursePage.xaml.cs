/*
 * Rebuilds a vertical stack of course grade views whenever the bound GradesViewModel's
 * GradesCourses changes. When the binding context becomes a GradesViewModel, RefreshGrades is
 * registered through MvvmHelper.Listen for that property, and it also runs at once if data is
 * already present. Each refresh clears the stack, then adds a header per course, one item view per
 * grade and a divider between courses.
 */
using System.Linq;
using ELDANOR.App.Core.Forms.Pages.Grades.Controls;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.Grades;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Grades
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GradesCoursePage : ContentPage
	{
		public GradesCoursePage()
		{
			InitializeComponent();
		}

		public GradesViewModel ViewModel => this.BindingContext as GradesViewModel;

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			var vm = ViewModel;
			if (vm == null)
				return;

			MvvmHelper.Listen(vm, nameof(vm.GradesCourses), RefreshGrades);

			if (ViewModel?.GradesCourses != null)
			{
				this.RefreshGrades();
			}
		}

		private void RefreshGrades()
		{
			var children = this.StackCoursePageGrades.Children;
			// Clearing first makes each refresh replace the earlier views instead of appending to
			// them.
			children.Clear();

			var gradesCourses = this.ViewModel.GradesCourses;
			var hasGradesCourses = gradesCourses.Any();

			// An empty list leaves the stack cleared, with no headers or dividers.
			if (!hasGradesCourses) return;

			var lastGradeCourseIndex = gradesCourses.Count - 1;

			for (var currentCourseIndex = 0; currentCourseIndex < gradesCourses.Count; currentCourseIndex++)
			{
				var gradesCourse = gradesCourses[currentCourseIndex];
				var lastGradeIndex = gradesCourse.GradesForCourse.Count - 1;
				var headerView = new GradeHeaderView { Header = gradesCourse.CourseDescription };

				children.Add(headerView);

				for (var currentItemIndex = 0; currentItemIndex < gradesCourse.GradesForCourse.Count; currentItemIndex++)
				{
					var grade = gradesCourse.GradesForCourse[currentItemIndex];
					var isLastItem = currentItemIndex == lastGradeIndex;
					// Only a course's final grade hides its border; with 4 grades, only index 3
					// gets ShowBorder false.
					var gradeItemView = new GradeItemView { BindingContext = grade, ShowBorder = !isLastItem };
					children.Add(gradeItemView);
				}

				// Dividers go only between courses: with 3 courses, lines follow indices 0 and 1
				// but not 2.
				if (currentCourseIndex != lastGradeCourseIndex)
				{
					children.Add(new Forms.Controls.Line());
				}
			}
		}
	}
}
