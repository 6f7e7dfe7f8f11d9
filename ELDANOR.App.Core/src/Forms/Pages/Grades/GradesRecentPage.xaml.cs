/*
 * Rebuilds the recent-grades list by hand from the view model's GradesDays, rerunning whenever
 * that property is reported changed. Each day adds a date header, one item view per grade and a
 * separator line before the next day.
 */
using System.Linq;
using ELDANOR.App.Core.Forms.Pages.Grades.Controls;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.Grades;
using ELDANOR.App.Utilities.AsyncLoader.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Grades
{
	public partial class GradesRecentPage
	{
		public GradesRecentPage() => InitializeComponent();

		public GradesViewModel ViewModel => BindingContext as GradesViewModel;

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged(); 
			
			ViewModel?.Listen(nameof(ViewModel.GradesDays), RefreshGrades);

			// Runs once here when days are already present, so the list fills even if no change
			// notice follows.
			if (ViewModel?.GradesDays != null)
			{
				RefreshGrades();
			}
		}

		private void RefreshGrades()
		{
			var stack = StackRecentPageGrades.Children;
			// Clearing first makes each refresh replace the whole list instead of appending to it.
			stack.Clear();

			var days = ViewModel.GradesDays;

			if (!days.Any())
			{
				return;
			}


			var lastIndex = days.Count - 1;
			for (var dayIndex = 0; dayIndex < days.Count; dayIndex++)
			{
				GradesDayWrapper day = days[dayIndex];

				var lastGradeIndex = day.GradesForDate.Count - 1;
				stack.Add(new GradeHeaderView
				{
					Header = day.BindingDate
				});

				for (int gradeIndex = 0; gradeIndex < day.GradesForDate.Count; gradeIndex++)
				{
					GradeWrapper grade = day.GradesForDate[gradeIndex];
					// Only the day's last grade has no border; with three grades, indexes 0 and 1
					// show one.
					stack.Add(new GradeItemView
					{
						BindingContext = grade,
						ShowBorder = gradeIndex != lastGradeIndex
					});
				}

				// Separators go only between days, so two days yield one line.
				if (dayIndex != lastIndex)
				{
					stack.Add(new ELDANOR.App.Core.Forms.Controls.Line());
				}
			}
		}
	}
}
