/*
 * Rebuilds the grades page's stack of views from the view model's grade types, both when a view
 * model with data is bound and when its GradesTypes later changes. Each type becomes a header, its
 * grade items, and a divider line before the next type.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ELDANOR.App.Core.Forms.Pages.Grades.Controls;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.Grades;

namespace ELDANOR.App.Core.Forms.Pages.Grades
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GradesTypePage
	{
		public GradesTypePage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Null when the binding context is not a GradesViewModel, hence the null-conditional calls
		/// below.
		/// </summary>
		public GradesViewModel ViewModel => BindingContext as GradesViewModel;

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			ViewModel?.Listen(nameof(ViewModel.GradesTypes), RefreshGrades);

			// Builds right away when data is already present, since RefreshGrades reads
			// GradesTypes without a null check.
			if (ViewModel?.GradesTypes != null)
			{
				RefreshGrades();
			}
		}

		private void RefreshGrades()
		{
			// Clearing first keeps repeated refreshes from piling up duplicate views; an empty
			// list leaves the stack blank.
			StackTypesPageGrades.Children.Clear();

			var gradesTypes = ViewModel.GradesTypes;

			if (!gradesTypes.Any()) return;

			var lastIndxGradeType = gradesTypes.Count - 1;
			for (var index = 0; index < gradesTypes.Count; index++)
			{
				var gradeType = gradesTypes[index];

				var lastIndxGrade = gradeType.Grades.Count - 1;
				StackTypesPageGrades.Children.Add(new GradeHeaderView()
				{
					Header = gradeType.Header
				});
				for (var indexGrade = 0; indexGrade < gradeType.Grades.Count; indexGrade++)
				{
					var grade = gradeType.Grades[indexGrade];
					// Every item except the last of its type gets a border; with three grades,
					// only the first two show one.
					StackTypesPageGrades.Children.Add(new GradeItemView
					{
						BindingContext = grade,
						ShowBorder = indexGrade != lastIndxGrade,
					});
				}
				// Divider goes between types, never after the last one.
				if (index != lastIndxGradeType) StackTypesPageGrades.Children.Add(new Forms.Controls.Line());
			}
		}
	}
}
