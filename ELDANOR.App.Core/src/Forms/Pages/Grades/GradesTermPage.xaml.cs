/*
 * Rebuilds the page's stack of grade views from the view model's GradesTerms list whenever the
 * binding context is set or RefreshGrades is passed to Listen for that property.
 */
using System.Linq;
using ELDANOR.App.Core.Forms.Pages.Grades.Controls;
using ELDANOR.App.Core.ViewModels.Grades;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;
using ELDANOR.App.Core.Forms.Controls;

namespace ELDANOR.App.Core.Forms.Pages.Grades;

public partial class GradesTermPage
{
	public GradesTermPage()
	{
        InitializeComponent();
    }

    public GradesViewModel ViewModel => BindingContext as GradesViewModel;

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Stops here when the binding context is not a GradesViewModel, including null.
        if (ViewModel is not { } vm)
            return;

        vm.Listen(nameof(ViewModel.GradesTerms), RefreshGrades);

        // Builds right away only if terms already exist, since RefreshGrades calls Any() on them.
        if (vm.GradesTerms != null)
        {
            RefreshGrades();
        }
    }

    private void RefreshGrades()
    {
        var controls = StackTermPageGrades.Children;

        // Clearing first keeps repeated refreshes from stacking duplicate views.
        controls.Clear();

        var terms = ViewModel.GradesTerms;

        if(!terms.Any())
            return;

        var lastTerm = terms.Count - 1;

        for (int i = 0; i < terms.Count; i++)
        {
            var term = terms[i];

            var lastGrade = term.GradesForTerm.Count - 1;

            controls.Add(new GradeHeaderView
            {
                Header = term.Term
            });

            for (int j = 0; j < term.GradesForTerm.Count; j++)
            {
                var grade = term.GradesForTerm[j];

                // With three grades, j = 0 and 1 get a border and j = 2 does not.
                controls.Add(new GradeItemView
                {
                    BindingContext = grade,
                    ShowBorder = j != lastGrade
                });
            }

            // Separators go only between terms, never after the last one.
            if (i != lastTerm)
            {
                controls.Add(new Line());
            }
        }
    }
}
